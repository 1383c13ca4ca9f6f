/*
 * Checks one or more SAF-T XML files against values held by the form before they are sent. The
 * header tax number and period dates are compared first, then invoice and payment line amounts are
 * summed and compared with the totals the file declares. Validate runs the two checks in that
 * order and stops at the first failure; each failure is reported through the form's
 * error_message_box and yields false. The form supplies year, month, nifInput and saft_file_name,
 * and saft_file_name is indexed in step with the path array, so it needs at least as many entries
 * as there are paths.
 */
using System;
using System.Globalization;
using System.Xml;

namespace saft_sender.Utils
{
    public class Validator
    {
        /// <summary>
        /// Shared form used both as the source of expected values and as the sink for error
        /// messages; the constructor does not check it, so it must be non-null before any
        /// validation runs.
        /// </summary>
        private SaftSenderForm SaftSender;

        // Amounts are read with this fixed culture, whose decimal separator is a comma.
        private static readonly CultureInfo AmountCulture = CultureInfo.GetCultureInfo("pt-PT");

        public Validator(SaftSenderForm Sender)
        {
            SaftSender = Sender;
        }

        /// <summary>
        /// ValidateTotals is reached only when every file passed ValidateCamps, so a file with a
        /// wrong NIF never has its totals reported; each file is loaded and parsed once per method.
        /// </summary>
        public bool Validate(string[] saftPath)
        {
            // Validate NIF and dates for all files
            if (!ValidateCamps(saftPath))
            {
                return false;
            }

            // Validate totals for all files
            if (!ValidateTotals(saftPath))
            {
                return false;
            }

            // Validation successful
            return true;
        }

        public bool ValidateCamps(string[] saftPath)
        {

            // The whole array is scanned for nulls before any file is loaded, so one missing
            // selection stops the run with nothing parsed; an empty array passes both loops and
            // returns true.
            foreach (var saft in saftPath)
            {
                if (saft == null)
                {
                    SaftSender.error_message_box("Ficheiro SAFT não selecionado");
                    return false;
                }
            }

            // Dates are built by string concatenation and later compared as text, so year and
            // month must already be in the file's form: year "2024" and month "03" give
            // "2024-03-01".
            String StartDate = SaftSender.year + "-" + SaftSender.month + "-" + "01";
            // For month "02" and year "2024" MonthEndDay returns "29", giving "2024-02-29".
            String EndDate = SaftSender.year + "-" + SaftSender.month + "-" + MonthEndDay(SaftSender.month, SaftSender.year);

            // Create an XmlDocument object
            XmlDocument xmlDoc = new XmlDocument();

            // Position in saftPath, used only to pick the matching name from saft_file_name for
            // messages.
            int index = 0;
            foreach (var saft in saftPath)
            {

                // Load the XML file from the specified path
                xmlDoc.Load(saft);

                // Create the XmlNamespaceManager object and add the appropriate namespaces
                XmlNamespaceManager nsManager = new XmlNamespaceManager(xmlDoc.NameTable);
                // The XPath queries only match elements in this namespace URI; a file using
                // another URI yields null nodes and is reported as invalid below.
                nsManager.AddNamespace("ns", "urn:OECD:StandardAuditFile-Tax:PT_1.04_01");

                // Select the node(s) using the XPath queries with the namespaces
                XmlNode NifCheck = xmlDoc.SelectSingleNode("//ns:TaxRegistrationNumber", nsManager);
                XmlNode DateStartCheck = xmlDoc.SelectSingleNode("//ns:StartDate", nsManager);
                XmlNode DateEndCheck = xmlDoc.SelectSingleNode("//ns:EndDate", nsManager);

                // A file lacking any of the three elements is rejected before comparing values,
                // which also keeps InnerText from being read on null.
                if (NifCheck == null || DateStartCheck == null || DateEndCheck == null)
                {
                    SaftSender.error_message_box("SAFT: " + SaftSender.saft_file_name[index] + "!\n\nFicheiro SAFT inválido");
                    return false;
                }

                // Exact, case-sensitive text comparison with no trimming, so surrounding
                // whitespace in the file or the input causes a mismatch.
                if (NifCheck.InnerText != SaftSender.nifInput)
                {
                    SaftSender.error_message_box("SAFT: " + SaftSender.saft_file_name[index] + "!\n\nO NIF do ficheiro SAFT não corresponde ao NIF inserido");
                    return false;
                }

                if (DateStartCheck.InnerText != StartDate)
                {
                    SaftSender.error_message_box("SAFT: " + SaftSender.saft_file_name[index] + "!\n\nA data de início do ficheiro SAFT não corresponde à data inicial do mês.");
                    return false;
                }

                if (DateEndCheck.InnerText != EndDate)
                {
                    SaftSender.error_message_box("SAFT: " + SaftSender.saft_file_name[index] + "!\n\nA data de fim do ficheiro SAFT não corresponde à data final do mês.");
                    return false;
                }
                // Advanced only after a file passes all checks; any failure returns at once and
                // later files are not examined.
                index++;
            }


            // Validation successful
            return true;
        }

        public bool ValidateTotals(string[] saftPath)
        {

            foreach (var saft in saftPath)
            {
                if (saft == null)
                {
                    SaftSender.error_message_box("Ficheiro SAFT não selecionado");
                    return false;
                }
            }

            int index = 0;
            foreach (var saft in saftPath)
            {
                // Create an XmlDocument object
                XmlDocument xmlDoc = new XmlDocument();

                // Load the XML file from the specified path
                xmlDoc.Load(saft);

                // Create the XmlNamespaceManager object and add the appropriate namespaces
                XmlNamespaceManager nsManager = new XmlNamespaceManager(xmlDoc.NameTable);
                nsManager.AddNamespace("ns", "urn:OECD:StandardAuditFile-Tax:PT_1.04_01");

                // Select the node(s) using the XPath queries with the namespaces
                XmlNodeList invoiceList = xmlDoc.SelectNodes("//ns:Invoice", nsManager);
                XmlNodeList paymentList = xmlDoc.SelectNodes("//ns:Payments/ns:Payment", nsManager);
                // Four running sums, reset for each file, which are later compared one-to-one with
                // the four declared totals.
                decimal CalcTotalCredit = 0;
                decimal CalcTotalDebit = 0;

                decimal CalcTotalCreditPayment = 0;
                decimal CalcTotalDebitPayment = 0;

                // Status nodes are collected for the whole document and paired with invoices by
                // position, so each Invoice must carry exactly one InvoiceStatus, in the same
                // order, for statusindex to point at its own status.
                XmlNodeList InvoiceStatusList = xmlDoc.SelectNodes("//ns:Invoice/ns:DocumentStatus/ns:InvoiceStatus", nsManager);
                XmlNodeList PaymentStatusList = xmlDoc.SelectNodes("//ns:Payment/ns:DocumentStatus/ns:PaymentStatus", nsManager);

                int statusindex = 0;
                foreach (XmlNode invoiceNode in invoiceList)
                {
                    // Invoices whose status text is "A" contribute nothing to the sums.
                    if (InvoiceStatusList[statusindex].InnerText != "A")
                    {
                        // Obter todas as tags <CreditAmount>
                        XmlNodeList creditAmountNodes = invoiceNode.SelectNodes("ns:Line/ns:CreditAmount", nsManager);

                        // Obter todas as tags <DebitAmount>
                        XmlNodeList debitAmountNodes = invoiceNode.SelectNodes("ns:Line/ns:DebitAmount", nsManager);

                        // Obter todas as tags <Line>
                        XmlNodeList lineNodes = invoiceNode.SelectNodes("ns:Line", nsManager);

                        // Amount lists are indexed by position among amounts, not by line: lines
                        // credit 10 then debit 5 give one node in each list, so i=0 adds both and
                        // i=1 finds nulls. Since each line holds at most one of each, every amount
                        // is still summed once.
                        for (int i = 0; i < lineNodes.Count; i++)
                        {
                            // Null appears once i passes the number of credit amounts; text
                            // exactly "0" is skipped as it adds nothing.
                            if (creditAmountNodes[i] != null && creditAmountNodes[i].InnerText != "0")
                            {
                                // SAF-T writes "." as the decimal point; swapping it for ","
                                // makes "12.50" read as 12.50 with AmountCulture, whatever the
                                // machine's culture. The change applies only to the loaded
                                // document, not to the file on disk.
                                creditAmountNodes[i].InnerText = creditAmountNodes[i].InnerText.Replace(".", ",");
                                // Text that is not a number raises a FormatException here, which
                                // is not caught in this class.
                                CalcTotalCredit += Convert.ToDecimal(creditAmountNodes[i].InnerText, AmountCulture);
                            }

                            if (debitAmountNodes[i] != null && debitAmountNodes[i].InnerText != "0")
                            {
                                debitAmountNodes[i].InnerText = debitAmountNodes[i].InnerText.Replace(".", ",");
                                CalcTotalDebit += Convert.ToDecimal(debitAmountNodes[i].InnerText, AmountCulture);
                            }
                        }
                    }
                    // Incremented for every invoice, skipped or not, so the positional pairing
                    // with InvoiceStatusList holds.
                    statusindex++;
                }

                // Payments repeat the invoice logic with their own status list and sums, using
                // PaymentStatus for the pairing.
                statusindex = 0;
                foreach (XmlNode paymentNode in paymentList)
                {
                    if (PaymentStatusList[statusindex].InnerText != "A")
                    {
                        // Obter todas as tags <CreditAmount>
                        XmlNodeList creditAmountNodes = paymentNode.SelectNodes("ns:Line/ns:CreditAmount", nsManager);

                        // Obter todas as tags <DebitAmount>
                        XmlNodeList debitAmountNodes = paymentNode.SelectNodes("ns:Line/ns:DebitAmount", nsManager);

                        // Obter todas as tags <Line>
                        XmlNodeList lineNodes = paymentNode.SelectNodes("ns:Line", nsManager);

                        for (int i = 0; i < lineNodes.Count; i++)
                        {
                            if (creditAmountNodes[i] != null && creditAmountNodes[i].InnerText != "0")
                            {
                                creditAmountNodes[i].InnerText = creditAmountNodes[i].InnerText.Replace(".", ",");
                                CalcTotalCreditPayment += Convert.ToDecimal(creditAmountNodes[i].InnerText, AmountCulture);
                            }

                            if (debitAmountNodes[i] != null && debitAmountNodes[i].InnerText != "0")
                            {
                                debitAmountNodes[i].InnerText = debitAmountNodes[i].InnerText.Replace(".", ",");
                                CalcTotalDebitPayment += Convert.ToDecimal(debitAmountNodes[i].InnerText, AmountCulture);
                            }
                        }
                    }
                    // Same rule as for invoices: every payment advances the index whether or not
                    // it was summed.
                    statusindex++;
                }

                // If the section is absent the list is empty and GetTotal returns 0, so a file
                // without invoices passes only when no invoice amounts were summed either.
                XmlNodeList TotalCreditList = xmlDoc.SelectNodes("//ns:SalesInvoices/ns:TotalCredit", nsManager);
                XmlNodeList TotalDebitList = xmlDoc.SelectNodes("//ns:SalesInvoices/ns:TotalDebit", nsManager);

                XmlNodeList CreditPaymentList = xmlDoc.SelectNodes("//ns:Payments/ns:TotalCredit", nsManager);
                XmlNodeList DebitPaymentList = xmlDoc.SelectNodes("//ns:Payments/ns:TotalDebit", nsManager);


                decimal TotalCredit = GetTotal(TotalCreditList);
                decimal TotalDebit = GetTotal(TotalDebitList);
                decimal CreditPayment = GetTotal(CreditPaymentList);
                decimal DebitPayment = GetTotal(DebitPaymentList);

                if (CalcTotalCredit != TotalCredit || CalcTotalDebit != TotalDebit || CalcTotalCreditPayment != CreditPayment || CalcTotalDebitPayment != DebitPayment)
                {
                    // The message shows both declared and computed values for invoices and
                    // payments so the differing pair can be spotted.
                    SaftSender.error_message_box("Os totais do ficheiro SAFT " + SaftSender.saft_file_name[index] + " não correspondem aos totais calculados.\n\n" +
                    "FATURAS:" +
                    "\nTotal de Débitos: " + TotalDebit + " € || Cálculo Débitos: " + CalcTotalDebit + " €" +
                    "\nTotal de Créditos: " + TotalCredit + " € || Cálculo Créditos: " + CalcTotalCredit + " €" +
                    "\n\n" + "RECIBOS:" +
                    "\nTotal de Débitos: " + DebitPayment + " € || Cálculo Débitos: " + CalcTotalDebitPayment + " €" +
                    "\nTotal de Créditos: " + CreditPayment + " € || Cálculo Créditos: " + CalcTotalCreditPayment + " €");

                    return false;
                }
                // Reached only when all four pairs match; a mismatch returns before later files
                // are examined.
                index++;
            }
            // Validation successful
            return true;
        }

        /// <summary>
        /// Convert.ToInt32 accepts leading zeros ("02" becomes 2); DateTime.DaysInMonth applies
        /// leap years, so February gives 29 for 2024 and 28 for 2023, and a month outside 1 to 12
        /// throws.
        /// </summary>
        private string MonthEndDay(string month, string year)
        {
            int monthNumber = Convert.ToInt32(month);
            int daysInMonth = DateTime.DaysInMonth(Convert.ToInt32(year), monthNumber);
            return daysInMonth.ToString();
        }

        /// <summary>
        /// Adds every node in the list, so several TotalCredit elements under the same parent are
        /// combined into one declared total.
        /// </summary>
        private decimal GetTotal(XmlNodeList list) 
        {
            decimal total = 0;
            foreach (XmlNode node in list)
            {
                // This uses the same AmountCulture rule as the line amounts. Declared and recomputed
                // totals must be parsed the same way, or the comparison below is meaningless.
                node.InnerText = node.InnerText.Replace(".", ",");
                total += Convert.ToDecimal(node.InnerText, AmountCulture);
            }
            return total;
        }

    }
}
