using System.ComponentModel;
using System.Windows.Forms;

namespace SELDALIX.SSP.UserControls
{
	/// <summary>
	/// ListView with double buffering, to reduce flicker when items are redrawn.
	/// </summary>
	public class ListViewSSP : ListView
	{
		private System.ComponentModel.IContainer components;
		
		public ListViewSSP()
		{
			InitializeComponent();
			// AllPaintingInWmPaint and OptimizedDoubleBuffer together paint into an off-screen
			// buffer during WM_PAINT, then copy it to the screen in one step.
			SetStyle(
                (System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer), 
            true);
            // OnNotifyMessage is only called when EnableNotifyMessage is set.
            SetStyle((System.Windows.Forms.ControlStyles.EnableNotifyMessage), true);
		}
		
		/// <summary>
		/// Adding to the container ties this control's disposal to the container's.
		/// </summary>
		public ListViewSSP(IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			container.Add(this);
			InitializeComponent();

			SetStyle((System.Windows.Forms.ControlStyles.AllPaintingInWmPaint 
                | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer), true);
            SetStyle((System.Windows.Forms.ControlStyles.EnableNotifyMessage), true);
		}

        protected override void OnNotifyMessage(System.Windows.Forms.Message m)
        {
            //Filter out the WM_ERASEBKGND message
            if(m.Msg != 0x14)
                base.OnNotifyMessage(m);
        }

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on explicit disposal, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			
			// Call Dispose on your base class.
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
		}
		#endregion 

	}
}
