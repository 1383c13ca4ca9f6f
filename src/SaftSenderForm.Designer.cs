namespace saft_sender
{
    partial class SaftSenderForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nif_label = new System.Windows.Forms.Label();
            this.nif_textbox = new System.Windows.Forms.TextBox();
            this.year_label = new System.Windows.Forms.Label();
            this.year_combo = new System.Windows.Forms.ComboBox();
            this.month_label = new System.Windows.Forms.Label();
            this.month_combo = new System.Windows.Forms.ComboBox();
            this.select_button = new System.Windows.Forms.Button();
            this.files_label = new System.Windows.Forms.Label();
            this.validate_button = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // nif_label
            // 
            this.nif_label.AutoSize = true;
            this.nif_label.Location = new System.Drawing.Point(12, 15);
            this.nif_label.Name = "nif_label";
            this.nif_label.Size = new System.Drawing.Size(27, 13);
            this.nif_label.TabIndex = 0;
            this.nif_label.Text = "NIF:";
            // 
            // nif_textbox
            // 
            this.nif_textbox.Location = new System.Drawing.Point(60, 12);
            this.nif_textbox.Name = "nif_textbox";
            this.nif_textbox.Size = new System.Drawing.Size(120, 20);
            this.nif_textbox.TabIndex = 1;
            // 
            // year_label
            // 
            this.year_label.AutoSize = true;
            this.year_label.Location = new System.Drawing.Point(12, 45);
            this.year_label.Name = "year_label";
            this.year_label.Size = new System.Drawing.Size(29, 13);
            this.year_label.TabIndex = 2;
            this.year_label.Text = "Ano:";
            // 
            // year_combo
            // 
            this.year_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.year_combo.Location = new System.Drawing.Point(60, 42);
            this.year_combo.Name = "year_combo";
            this.year_combo.Size = new System.Drawing.Size(80, 21);
            this.year_combo.TabIndex = 3;
            // 
            // month_label
            // 
            this.month_label.AutoSize = true;
            this.month_label.Location = new System.Drawing.Point(160, 45);
            this.month_label.Name = "month_label";
            this.month_label.Size = new System.Drawing.Size(30, 13);
            this.month_label.TabIndex = 4;
            this.month_label.Text = "Mês:";
            // 
            // month_combo
            // 
            this.month_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.month_combo.Location = new System.Drawing.Point(200, 42);
            this.month_combo.Name = "month_combo";
            this.month_combo.Size = new System.Drawing.Size(60, 21);
            this.month_combo.TabIndex = 5;
            // 
            // select_button
            // 
            this.select_button.Location = new System.Drawing.Point(12, 75);
            this.select_button.Name = "select_button";
            this.select_button.Size = new System.Drawing.Size(248, 25);
            this.select_button.TabIndex = 6;
            this.select_button.Text = "Selecionar ficheiros SAFT";
            this.select_button.UseVisualStyleBackColor = true;
            this.select_button.Click += new System.EventHandler(this.select_button_Click);
            // 
            // files_label
            // 
            this.files_label.Location = new System.Drawing.Point(12, 108);
            this.files_label.Name = "files_label";
            this.files_label.Size = new System.Drawing.Size(248, 80);
            this.files_label.TabIndex = 7;
            this.files_label.Text = "Nenhum ficheiro selecionado";
            // 
            // validate_button
            // 
            this.validate_button.Location = new System.Drawing.Point(12, 195);
            this.validate_button.Name = "validate_button";
            this.validate_button.Size = new System.Drawing.Size(248, 25);
            this.validate_button.TabIndex = 8;
            this.validate_button.Text = "Validar";
            this.validate_button.UseVisualStyleBackColor = true;
            this.validate_button.Click += new System.EventHandler(this.validate_button_Click);
            // 
            // SaftSenderForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(272, 232);
            this.Controls.Add(this.nif_label);
            this.Controls.Add(this.nif_textbox);
            this.Controls.Add(this.year_label);
            this.Controls.Add(this.year_combo);
            this.Controls.Add(this.month_label);
            this.Controls.Add(this.month_combo);
            this.Controls.Add(this.select_button);
            this.Controls.Add(this.files_label);
            this.Controls.Add(this.validate_button);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "SaftSenderForm";
            this.Text = "Validação SAFT";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label nif_label;
        private System.Windows.Forms.TextBox nif_textbox;
        private System.Windows.Forms.Label year_label;
        private System.Windows.Forms.ComboBox year_combo;
        private System.Windows.Forms.Label month_label;
        private System.Windows.Forms.ComboBox month_combo;
        private System.Windows.Forms.Button select_button;
        private System.Windows.Forms.Label files_label;
        private System.Windows.Forms.Button validate_button;
    }
}
