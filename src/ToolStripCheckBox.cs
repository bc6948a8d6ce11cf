/*
 * Hosts a standard CheckBox as a toolstrip item, offered in the designer only for ToolStrip, and
 * exposes it through a typed property.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SELDALIX.SSP {
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class ToolStripCheckBox : ToolStripControlHost {
        public ToolStripCheckBox()
            : base(new CheckBox()) {
            
        }
        public CheckBox ToolStripCheckBoxControl {
            get { return Control as CheckBox; }
        }           

       
    }
}
