/*
 * Builds a borderless, white Windows Forms page laid out as a one-page calibration certificate,
 * and fills it from constructor arguments. Each constructor first runs InitializeComponent, which
 * creates every control with "test" placeholder text. The constructor then overwrites the
 * placeholders with prefixed product, part, serial and date text. It also puts a QR code of the
 * full documentation URL into the picture box. getPages hands this single form back as the
 * certificate's only page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using QRCoder;


namespace Label_Printing
{
    public class CalibrationCertificate : Form, CalibrationLabel
    {
        private System.ComponentModel.IContainer components;
        private TextBox heading;
        private TextBox productName;
        private TextBox partNumber;
        private TextBox calibrationDate;
        private TextBox serialNumber;
        private PictureBox logo;
        private TextBox userDocumentation;
        PictureBox QRCode;
        private TextBox userDocumentationURL;

        /// <summary>
        /// Only the short URL is shown as text; the full URL is encoded in the QR code at
        /// error-correction level Q.
        /// </summary>
        public CalibrationCertificate(string productName, string partNumber, string serialNumber, string calibrationDate, string userDocumentationURLShort, string userDocumentationURLFull)
        {
            InitializeComponent();
            this.productName.Text = productName;
            this.partNumber.Text = "PN: " + partNumber;
            this.serialNumber.Text = "SN: " + serialNumber;
            this.calibrationDate.Text = "Cal Date: " + calibrationDate;
            this.userDocumentationURL.Text = userDocumentationURLShort;
            var QRCodeGenerator = new QRCodeGenerator();
            var QRCodeData = QRCodeGenerator.CreateQrCode(userDocumentationURLFull, QRCodeGenerator.ECCLevel.Q);
            QRCode QRCodePNG = new QRCode(QRCodeData);
            // GetGraphic(10) draws each QR module as 10 pixels, and StretchImage then scales that
            // bitmap to fit the 150x150 picture box.
            Bitmap qrCodeAsBitmap = QRCodePNG.GetGraphic(10);

            QRCode.SizeMode = PictureBoxSizeMode.StretchImage;
            QRCode.Image = qrCodeAsBitmap;
        }

        /// <summary>
        /// The date comes from DateTime.Now, formatted with the current culture's short date
        /// pattern.
        /// </summary>
        public CalibrationCertificate(string productName, string partNumber, int serialNumber, string userDocumentationURLShort, string userDocumentationURLFull)
        {
            InitializeComponent();
            DateTime dateTime = DateTime.Now;
            this.productName.Text = productName;
            this.partNumber.Text = "PN: " + partNumber;
            this.serialNumber.Text = "SN: " + serialNumber.ToString();
            this.calibrationDate.Text = "Cal Date: " + dateTime.ToShortDateString();
            this.userDocumentationURL.Text = userDocumentationURLShort;
            var QRCodeGenerator = new QRCodeGenerator();
            var QRCodeData = QRCodeGenerator.CreateQrCode(userDocumentationURLFull, QRCodeGenerator.ECCLevel.Q);
            QRCode QRCodePNG = new QRCode(QRCodeData);
            Bitmap qrCodeAsBitmap = QRCodePNG.GetGraphic(10);

            QRCode.SizeMode = PictureBoxSizeMode.StretchImage;
            QRCode.Image = qrCodeAsBitmap;
        }

        /// <summary>
        /// Passes the same URL twice, so the visible text and the QR code match.
        /// </summary>
        public CalibrationCertificate(string productName, string partNumber, string serialNumber, string calibrationDate, string userDocumentationURL) : this(productName, partNumber, serialNumber, calibrationDate, userDocumentationURL, userDocumentationURL)
        {

        }

        public List<Form> getPages()
        {
            List<Form> pages = new List<Form>();
            pages.Add(this);
            return pages;
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so this null check is what lets
            // disposal proceed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoScaleMode is None, so these pixel positions are not rescaled for the screen's DPI.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalibrationCertificate));
            this.heading = new TextBox();
            this.productName = new TextBox();
            this.partNumber = new TextBox();
            this.serialNumber = new TextBox();
            this.calibrationDate = new TextBox();
            this.userDocumentation = new TextBox();
            this.logo = new System.Windows.Forms.PictureBox();
            this.QRCode = new System.Windows.Forms.PictureBox();
            this.userDocumentationURL = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.QRCode)).BeginInit();
            this.SuspendLayout();
            // 
            // heading
            // 
            this.heading.BackColor = System.Drawing.Color.White;
            this.heading.BorderStyle = BorderStyle.None;
            this.heading.Font = new Font("Microsoft Sans Serif", 26f, FontStyle.Bold | FontStyle.Underline, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            this.heading.Location = new System.Drawing.Point(27, 45);
            this.heading.Name = "heading";
            this.heading.ReadOnly = true;
            this.heading.Size = new System.Drawing.Size(456, 40);
            this.heading.TabIndex = 0;
            this.heading.TabStop = false;
            this.heading.Text = "Calibration Certificate";
            this.heading.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // productName
            // 
            this.productName.BackColor = System.Drawing.Color.White;
            this.productName.BorderStyle = BorderStyle.None;
            this.productName.Font = new System.Drawing.Font("Microsoft Sans Serif", 24f, FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            this.productName.Location = new System.Drawing.Point(27, 121);
            this.productName.Multiline = true;
            this.productName.Name = "productName";
            this.productName.ReadOnly = true;
            this.productName.Size = new System.Drawing.Size(456, 78);
            this.productName.TabIndex = 1;
            this.productName.TabStop = false;
            this.productName.Text = "test";
            this.productName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // partNumber
            // 
            this.partNumber.BackColor = System.Drawing.Color.White;
            this.partNumber.BorderStyle = BorderStyle.None;
            this.partNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 26f, FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            this.partNumber.Location = new System.Drawing.Point(27, 218);
            this.partNumber.Name = "partNumber";
            this.partNumber.ReadOnly = true;
            this.partNumber.Size = new System.Drawing.Size(456, 40);
            this.partNumber.TabIndex = 2;
            this.partNumber.TabStop = false;
            this.partNumber.Text = "test";
            this.partNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // serialNumber
            // 
            this.serialNumber.BackColor = System.Drawing.Color.White;
            this.serialNumber.BorderStyle = BorderStyle.None;
            this.serialNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 26f, FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            this.serialNumber.Location = new System.Drawing.Point(27, 286);
            this.serialNumber.Name = "serialNumber";
            this.serialNumber.ReadOnly = true;
            this.serialNumber.Size = new System.Drawing.Size(456, 40);
            this.serialNumber.TabIndex = 7;
            this.serialNumber.TabStop = false;
            this.serialNumber.Text = "test";
            this.serialNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // calibrationDate
            // 
            this.calibrationDate.BackColor = System.Drawing.Color.White;
            this.calibrationDate.BorderStyle = BorderStyle.None;
            this.calibrationDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 26f, FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            this.calibrationDate.Location = new System.Drawing.Point(27, 354);
            this.calibrationDate.Name = "calibrationDate";
            this.calibrationDate.ReadOnly = true;
            this.calibrationDate.Size = new System.Drawing.Size(456, 40);
            this.calibrationDate.TabIndex = 4;
            this.calibrationDate.TabStop = false;
            this.calibrationDate.Text = "test";
            this.calibrationDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // userDocumentation
            // 
            this.userDocumentation.BackColor = System.Drawing.Color.White;
            this.userDocumentation.BorderStyle = BorderStyle.None;
            this.userDocumentation.Font = new System.Drawing.Font("Microsoft Sans Serif", 18f, FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            this.userDocumentation.Location = new System.Drawing.Point(31, 472);
            this.userDocumentation.Name = "userDocumentation";
            this.userDocumentation.ReadOnly = true;
            this.userDocumentation.Size = new System.Drawing.Size(303, 28);
            this.userDocumentation.TabIndex = 9;
            this.userDocumentation.TabStop = false;
            this.userDocumentation.Text = "User documentation on";
            this.userDocumentation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // logo
            // 
            this.logo.BackColor = System.Drawing.Color.White;
            this.logo.Image = ((System.Drawing.Image)(resources.GetObject("logo.Image")));
            this.logo.Location = new System.Drawing.Point(34, 569);
            this.logo.Name = "logo";
            this.logo.Size = new System.Drawing.Size(456, 134);
            this.logo.SizeMode = PictureBoxSizeMode.Zoom;
            this.logo.TabIndex = 8;
            this.logo.TabStop = false;
            // 
            // QRCode
            // 
            this.QRCode.Location = new Point(340, 400);
            this.QRCode.Name = "QRCode";
            this.QRCode.Size = new System.Drawing.Size(150, 150);
            this.QRCode.TabIndex = 13;
            this.QRCode.TabStop = false;
            // 
            // userDocumentationURL
            // 
            this.userDocumentationURL.BackColor = System.Drawing.Color.White;
            this.userDocumentationURL.BorderStyle = BorderStyle.None;
            this.userDocumentationURL.Font = new Font("Microsoft Sans Serif", 18f, FontStyle.Underline, GraphicsUnit.Point, (byte)0);
            this.userDocumentationURL.ForeColor = Color.Blue;
            this.userDocumentationURL.Location = new System.Drawing.Point(31, 506);
            this.userDocumentationURL.Name = "userDocumentationURL";
            this.userDocumentationURL.ReadOnly = true;
            this.userDocumentationURL.Size = new System.Drawing.Size(303, 28);
            this.userDocumentationURL.TabIndex = 0  ;
            this.userDocumentationURL.TabStop = false;
            this.userDocumentationURL.Text = "test";
            this.userDocumentationURL.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CalibrationCertificate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(517, 765);
            this.Controls.Add(this.userDocumentationURL);
            this.Controls.Add(this.QRCode);
            this.Controls.Add(this.userDocumentation);
            this.Controls.Add(this.logo);
            this.Controls.Add(this.serialNumber);
            this.Controls.Add(this.calibrationDate);
            this.Controls.Add(this.partNumber);
            this.Controls.Add(this.productName);
            this.Controls.Add(this.heading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CalibrationCertificate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CalibrationCertificate";
            ((System.ComponentModel.ISupportInitialize)(this.logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.QRCode)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
