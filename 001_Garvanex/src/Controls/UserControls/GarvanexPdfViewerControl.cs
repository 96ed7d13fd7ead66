namespace  Garvanex.Controls.UserControls
{
	/// <summary>
	/// Hosts one PdfViewer docked to fill the whole control; callers load and drive documents
	/// through the PdfViewer property.
	/// </summary>
	public class GarvanexPdfViewerControl : Garvanex.Controls.Controls.GarvanexXtraUserControl
	{
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraPdfViewer.PdfViewer _pdfViewer;

		public GarvanexPdfViewerControl()
		{
			InitializeComponent();
		}
		public DevExpress.XtraPdfViewer.PdfViewer PdfViewer {get {return _pdfViewer;}}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		// NOTE: The following procedure is required by the Windows Form Designer
		// It can be modified using the Windows Form Designer.  
		// Do not modify it using the code editor.
		private void InitializeComponent()
		{
			this._pdfViewer = new DevExpress.XtraPdfViewer.PdfViewer();
			this.SuspendLayout();
			// 
			// _pdfViewer
			// 
			this._pdfViewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pdfViewer.Location = new System.Drawing.Point(0, 0);
			this._pdfViewer.Name = "_pdfViewer";
			this._pdfViewer.Size = new System.Drawing.Size(517, 216);
			this._pdfViewer.TabIndex = 0;
			// 
			// GarvanexPdfViewerControl
			// 
			base.AutoScaleDimensions =new System.Drawing.SizeF(6f,13f);
			base.AutoScaleMode =System.Windows.Forms.AutoScaleMode.Font;
			base.Controls.Add(_pdfViewer);
			this.Name = "GarvanexPdfViewerControl";
			this.Size = new System.Drawing.Size(517, 216);
			base.ResumeLayout(false);

		}
	}
}
