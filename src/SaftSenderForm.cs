using System;
using System.Windows.Forms;
using saft_sender.Utils;

namespace saft_sender
{
    public partial class SaftSenderForm : Form
    {
        // What Validator reads, under the names it reads them.
        public string year;
        public string month;
        public string nifInput;
        public string[] saft_file_name;

        // Before any pick this holds one null entry, so Validator reports that no file is selected.
        private string[] saft_path = new string[1];

        public SaftSenderForm()
        {
            InitializeComponent();

            // Both lists start on a value: the current year and month. Months are two digits,
            // because Validator compares dates as text.
            for (int y = DateTime.Now.Year; y >= DateTime.Now.Year - 5; y--)
            {
                year_combo.Items.Add(y.ToString());
            }
            for (int m = 1; m <= 12; m++)
            {
                month_combo.Items.Add(m.ToString("00"));
            }
            year_combo.SelectedIndex = 0;
            month_combo.SelectedIndex = DateTime.Now.Month - 1;
        }

        public void error_message_box(string message)
        {
            MessageBox.Show(message, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void select_button_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Ficheiros SAFT (*.xml)|*.xml";
                dialog.Multiselect = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    saft_path = dialog.FileNames;
                    saft_file_name = dialog.SafeFileNames;
                    files_label.Text = string.Join("\n", saft_file_name);
                }
            }
        }

        private void validate_button_Click(object sender, EventArgs e)
        {
            nifInput = nif_textbox.Text;
            year = year_combo.Text;
            month = month_combo.Text;
            if (new Validator(this).Validate(saft_path))
            {
                MessageBox.Show("Os ficheiros SAFT são válidos.", "Validação", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
