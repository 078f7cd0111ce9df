namespace pdf
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        public Form1()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.axSPApplication1 = new AxiStylePDF.AxSPApplication();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.翻译ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.百度AI翻译ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.谷歌智能云翻译ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.谷歌生物医学专用翻译ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.有道翻译英译中ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.有道翻译中译英ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // axSPApplication1
            // 
            this.axSPApplication1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axSPApplication1.Name = "axSPApplication1";
            this.axSPApplication1.OnFieldLButtonDown += new AxiStylePDF._ISPApplicationEvents_OnFieldLButtonDownEventHandler(this.axSPApplication1_OnFieldLButtonDown);
            this.axSPApplication1.OnViewLButtonUp += new AxiStylePDF._ISPApplicationEvents_OnViewLButtonUpEventHandler(this.axSPApplication1_OnViewLButtonUp);
            this.axSPApplication1.OnDocumentChanged += new AxiStylePDF._ISPApplicationEvents_OnDocumentChangedEventHandler(this.axSPApplication1_OnDocumentChanged);
            // 
            // webBrowser1
            // 
            this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Right;
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(360, 600);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.翻译ToolStripMenuItem,
            this.帮助ToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            // 
            // 翻译ToolStripMenuItem
            // 
            this.翻译ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.百度AI翻译ToolStripMenuItem,
            this.谷歌智能云翻译ToolStripMenuItem,
            this.谷歌生物医学专用翻译ToolStripMenuItem,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.有道翻译英译中ToolStripMenuItem,
            this.有道翻译中译英ToolStripMenuItem});
            this.翻译ToolStripMenuItem.Text = "翻译";
            this.百度AI翻译ToolStripMenuItem.Text = "百度AI翻译";
            this.谷歌智能云翻译ToolStripMenuItem.Text = "谷歌智能云翻译";
            this.谷歌生物医学专用翻译ToolStripMenuItem.Text = "谷歌生物医学专用翻译";
            this.toolStripMenuItem4.Text = "生物医学AI";
            this.toolStripMenuItem5.Text = "智云生物医学";
            this.toolStripMenuItem6.Text = "生物医学";
            this.有道翻译英译中ToolStripMenuItem.Text = "有道翻译英译中";
            this.有道翻译中译英ToolStripMenuItem.Text = "有道翻译中译英";
            // 
            // 帮助ToolStripMenuItem
            // 
            this.帮助ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.帮助ToolStripMenuItem.Text = "帮助";
            this.toolStripMenuItem1.Text = "百度AI";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            this.toolStripMenuItem2.Text = "谷歌智能云";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            this.toolStripMenuItem3.Text = "谷歌生物医学";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(1000, 650);
            this.Controls.Add(this.axSPApplication1);
            this.Controls.Add(this.webBrowser1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "pdf";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private AxiStylePDF.AxSPApplication axSPApplication1;
        private System.Windows.Forms.WebBrowser webBrowser1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 翻译ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 百度AI翻译ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 谷歌智能云翻译ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 谷歌生物医学专用翻译ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem 有道翻译英译中ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 有道翻译中译英ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
    }
}
