using System.Windows.Forms;

namespace DalnoLio
{
    internal partial class GetStringModalDialog : Form
    {
        // the text entered
        public string Txt
        {
            // Returns the typed text whatever the result, so callers check ShowDialog's result
            // first.
            get { return txtBxString.Text; }
        }

        // ctor
        public GetStringModalDialog(string title, string prompt)
        {
            // this call is required by designer
            InitializeComponent();

            Text = title;
            lblPrompt.Text = prompt;
        }
    }
}
