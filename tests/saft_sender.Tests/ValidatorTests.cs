/*
 * Runs Validator end to end through the real window: each test builds SAF-T XML text with Saft,
 * Check writes it to temporary files and sets the form fields Validator reads, and the test
 * asserts whether Validate accepts the batch. The template's totals agree with its lines, so each
 * test changes one value to break a single rule. Files are deleted after every call.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using saft_sender;
using saft_sender.Utils;
using Xunit;

// Error boxes are modal and closed by a timer, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace saft_sender.Tests
{
    public class ValidatorTests
    {
        private const string Invoices =
            "<SalesInvoices><TotalDebit>5.25</TotalDebit><TotalCredit>{0}</TotalCredit>" +
            "<Invoice><DocumentStatus><InvoiceStatus>N</InvoiceStatus></DocumentStatus>" +
            "<Line><CreditAmount>60.5</CreditAmount></Line><Line><CreditAmount>39.50</CreditAmount></Line>" +
            "<DocumentTotals><Payment><PaymentAmount>100.00</PaymentAmount></Payment></DocumentTotals></Invoice>" +
            "<Invoice><DocumentStatus><InvoiceStatus>A</InvoiceStatus></DocumentStatus>" +
            "<Line><CreditAmount>1000.00</CreditAmount></Line></Invoice>" +
            "<Invoice><DocumentStatus><InvoiceStatus>N</InvoiceStatus></DocumentStatus>" +
            "<Line><DebitAmount>5.25</DebitAmount></Line></Invoice></SalesInvoices>" +
            "<Payments><TotalDebit>0</TotalDebit><TotalCredit>12.34</TotalCredit>" +
            "<Payment><DocumentStatus><PaymentStatus>N</PaymentStatus></DocumentStatus>" +
            "<Line><CreditAmount>12.34</CreditAmount></Line></Payment></Payments>";

        private static string Saft(string nif = "123456789", string start = "2024-02-01", string end = "2024-02-29", string totalCredit = "100.00")
        {
            // The {0} slot in Invoices takes totalCredit, so passing 99.00 leaves the stored
            // credit one unit below the 100.00 line sum.
            return "<AuditFile xmlns=\"urn:OECD:StandardAuditFile-Tax:PT_1.04_01\"><Header>" +
                "<TaxRegistrationNumber>" + nif + "</TaxRegistrationNumber>" +
                "<StartDate>" + start + "</StartDate><EndDate>" + end + "</EndDate></Header>" +
                "<SourceDocuments>" + string.Format(Invoices, totalCredit) + "</SourceDocuments></AuditFile>";
        }

        // Runs Validator as the window does for NIF 123456789 and February 2024; any box it
        // opens is closed by a timer.
        private static bool Check(params string[] documents)
        {
            // A null document keeps a null path and gets no file, which matches the form's state
            // before any pick.
            string[] paths = documents.Select(d => d == null ? null : Path.GetTempFileName()).ToArray();
            for (int i = 0; i < paths.Length; i++)
            {
                if (paths[i] != null)
                {
                    File.WriteAllText(paths[i], documents[i]);
                }
            }
            using (SaftSenderForm form = new SaftSenderForm())
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                form.nifInput = "123456789";
                form.year = "2024";
                form.month = "02";
                form.saft_file_name = paths.Select(p => p == null ? null : Path.GetFileName(p)).ToArray();
                timer.Tick += (s, e) =>
                {
                    // Closes every open form except the test's own window, so a modal box opened
                    // during Validate cannot hang the test.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        box.Close();
                    }
                };
                timer.Start();
                try
                {
                    return new Validator(form).Validate(paths);
                }
                finally
                {
                    // Runs in finally, so the temporary files are removed even when Validate
                    // throws.
                    foreach (string path in paths.Where(p => p != null))
                    {
                        File.Delete(path);
                    }
                }
            }
        }

        [Fact]
        public void Header_passes_with_entered_nif_and_month_days_and_refuses_another_nif()
        {
            Assert.True(Check(Saft()));
            Assert.False(Check(Saft(nif: "987654321")));
        }

        [Fact]
        public void Totals_recomputed_with_dot_decimals_under_a_dot_culture_leaving_out_annulled_invoices()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // Under en-US the dot is the decimal separator; the previous culture is put back in
            // finally so later tests are unaffected.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.True(Check(Saft()));
                Assert.False(Check(Saft(totalCredit: "99.00")));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void No_file_picked_is_refused()
        {
            Assert.False(Check(new string[] { null }));
        }

        [Fact]
        public void Header_rules_refuse_wrong_dates_and_missing_fields()
        {
            Assert.False(Check(Saft(start: "2024-02-02")));
            // 2024 is a leap year, so February ends on the 29th and an end date of the 28th must
            // be refused.
            Assert.False(Check(Saft(end: "2024-02-28")));
            Assert.False(Check(Saft().Replace("<EndDate>2024-02-29</EndDate>", "")));
        }

        [Fact]
        public void Batch_is_refused_when_its_second_file_is_bad()
        {
            // Only the second file has a credit mismatch, yet the whole batch is expected to fail.
            Assert.False(Check(Saft(), Saft(totalCredit: "99.00")));
        }
    }
}
