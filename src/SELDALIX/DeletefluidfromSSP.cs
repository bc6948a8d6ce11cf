/*
 * Lists the user fluids stored as XML files under the Personal folder's SELDALIX\SSP\Fluids path
 * and deletes the ones the user checks. On load, each file's SSP/Fluid nodes are parsed and turned
 * into list rows, and each row's Tag keeps the path of the file it came from. Delete asks for
 * confirmation, then reopens each checked row's file, finds the Fluid element with the matching
 * name, and either removes that element or deletes the whole file. A select-all checkbox checks or
 * unchecks every row.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SELDALIX.SSP;

namespace SELDALIX
{
    public partial class DeletefluidfromSSP : Form
    {
        public delegate void OnDeleteFluidCreateHandler(object sender, DeletefluidfromSSP DelFluid);

        internal DeletefluidfromSSP()
        {
            InitializeComponent();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // An empty list makes the click do nothing. A list with no checked rows shows a prompt
            // instead.
            if (listviewDeleteFluid.Items.Count != 0)
            {
                if (listviewDeleteFluid.CheckedItems.Count > 0)
                {
                    if (MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Message.YouWantToDeleteTheFluid",
                        SSP.Properties.Settings.Default.WorkingLanguage, "Are you sure you want to delete the fluid?"), "Delete",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DeleteFluidFromList();
                        // Refreshes the label so it shows how many rows remain after the deletion.
                        Availablefluidslabel.Text = FormTranslator.Translate("", SSP.Properties.Settings.Default.WorkingLanguage, "Available user fluids ") + ":" +
                                                     listviewDeleteFluid.Items.Count;
                    }
                }
                else
                {
                    MessageBox.Show(FormTranslator.Translate("SELDALIX.SSP.Text.SelectAtleastOneFluidToDelete",
                        SSP.Properties.Settings.Default.WorkingLanguage, "Select atleast one fluid to delete"), "Delete", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
            }
        }

        private void DeleteFluidFromList()
        {
            foreach (ListViewItem item in listviewDeleteFluid.CheckedItems)
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                // Tag holds the full file path that the load handler stored for this row.
                xmldoc.Load(item.Tag.ToString());
                XmlElement root = xmldoc.DocumentElement;
                XmlNodeList nodes = root.ChildNodes;
                XmlNode node = null;
                // Only direct Fluid children of the root are searched. The first one whose name
                // attribute equals the row text is the one removed.
                foreach (XmlNode fluidNode in root.SelectNodes("Fluid"))
                {
                    XmlAttribute nameAttribute = fluidNode.Attributes != null ? fluidNode.Attributes["name"] : null;
                    if (nameAttribute != null && nameAttribute.Value == item.Text)
                    {
                        node = fluidNode;
                        break;
                    }
                }
                if (node != null)
                {
                    // ChildNodes counts every child node of the root, not just Fluid elements, and
                    // it is read before the removal. With two Fluid children the count is 2, so
                    // one element is removed and the file is saved. With one child, removing it
                    // would leave an empty file, so the file is deleted instead.
                    if (nodes.Count > 1)
                    {
                        node.ParentNode.RemoveChild(node);
                        xmldoc.Save(item.Tag.ToString());
                    }
                    else
                    {
                        File.Delete(item.Tag.ToString());
                    }
                    // A row is removed only when its Fluid element was found. Otherwise it stays
                    // listed.
                    listviewDeleteFluid.Items.RemoveAt(item.Index);
                }
            }
            // Unchecks the select-all box after every delete pass.
            SelectallFluidsCheckbox.Checked = false;
        }



        private void DeletefluidfromSSP_Load(object sender, EventArgs e)
        {
            ComboFluidGroup userFluids = new ComboFluidGroup("My Fluids");
            var dirs =
                Directory.GetFiles(string.Format(@"{0}\", Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\SELDALIX\SSP\Fluids"), "*.xml");
            for (var i = 0; i < dirs.Length; i++)
            {
                var doc = new XmlDocument();
                doc.XmlResolver = null;
                try
                {
                    // A file that fails to parse is skipped, so its fluids never appear in the
                    // list.
                    doc.Load(dirs[i]);
                }
                catch
                {
                    continue;
                }
                var userFluidNodes = doc.SelectNodes("SSP/Fluid");
                foreach (XmlNode userFluidNode in userFluidNodes)
                {
                    // Any exception while reading a fluid drops that fluid silently and moves on
                    // to the next one.
                    try
                    {
                        DataSet fluidData = new DataSet();
                        MemoryStream strm =
                            new MemoryStream(Encoding.UTF8.GetBytes(userFluidNode.InnerXml));
                        fluidData.ReadXml(strm);
                        userFluids.Fluids.Add(new ComboUserFluid(fluidData));
                        DataTable dt = fluidData.Tables["Info"];
                        foreach (DataRow dr1 in dt.Rows)
                        {
                            var column = new DataColumn();
                            // The text always comes from the second column of the Info table's
                            // first row. An Info table with three rows therefore adds three rows
                            // with the same name.
                            column.ColumnName = dt.Rows[0][1].ToString();
                            var item1 = new ListViewItem(new[] { column.ColumnName });
                            item1.Tag = dirs[i];
                            listviewDeleteFluid.Items.Add(item1);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            Availablefluidslabel.Text = "Available user fluids  :" + listviewDeleteFluid.Items.Count;  
        }

        private void listviewDeleteFluid_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // CurrentValue is the state before the change, so this fires when a checked row is
            // being unchecked while select-all is on. Indeterminate still reports Checked as true,
            // so CheckedChanged does not fire and the other rows stay checked.
            if (SelectallFluidsCheckbox.Checked == true && e.CurrentValue == CheckState.Checked)
            {
                SelectallFluidsCheckbox.CheckState = CheckState.Indeterminate;
            }
        }

        private void SelectallFluidsCheckbox_CheckedChanged_1(object sender, EventArgs e)
        {
            // Each assignment raises ItemCheck on the list.
            if (SelectallFluidsCheckbox.Checked == true)
            {
                for (int i = 0; i < listviewDeleteFluid.Items.Count; i++)
                {
                    listviewDeleteFluid.Items[i].Checked = true;
                }
            }
            else
            {
                for (int i = 0; i < listviewDeleteFluid.Items.Count; i++)
                {
                    listviewDeleteFluid.Items[i].Checked = false;
                }
            }
        }
    }
}
