/*
 * Writes a fixed-width order file for customers that have orders, uploads it over SFTP, and then
 * marks the orders as sent. GenerateAndUploadOrderFile drives the sequence. WriteFile fetches
 * customers and orders through the order business object and sorts the customers by
 * RefactorCustomerType, then Id. It writes each customer row followed by that customer's order
 * rows, adds a subtotal row at each change of type and ends with one total row. One subtotal model
 * accumulates counts and amounts until WriteSubTotalRecord rolls them into the total model and
 * resets them. Each step logs through FileProcessor.
 */
using JALRINEX.Common;
using JALRINEX.Models;
using JALRINEX.Repository;
using System;
using System.IO;
using System.Linq;

namespace JALRINEX.Business.Batch_Process
{
    public class SendOrderToIXRERIA : ISendOrderToIXRERIA
    {
        /// <summary>
        /// Read from configuration when the type is first used, and passed as the last argument to
        /// every FileProcessor.WriteToFile call and to the upload.
        /// </summary>
        public static string errorPath = System.Configuration.ConfigurationManager.AppSettings["OrdErrorPath"];

        public IOrder order { get; set; }

        public IOrderRepository Repository { get; set; }
        /// <summary>
        /// Wires a new OrderRepository into OrderBusiness; both properties have public setters, so
        /// another repository or business object can be assigned after construction.
        /// </summary>
        public SendOrderToIXRERIA()
        {
            Repository = new OrderRepository();
            order = new OrderBusiness(Repository);
        }
        public void GenerateAndUploadOrderFile()
        {
            // An exception from writing, uploading or the flag update is logged in the catch below
            // and not rethrown, so nothing reaches the caller.
            try
            {
                FileProcessor.WriteToFile("Send Order To IXRERIA Service started {0}", errorPath);
                FileProcessor.WriteToFile("Detailed Logging : ", errorPath);
                // The name is OrdPath + OrdFileName + "-" + timestamp + ".co"; "hh" is the 12-hour
                // clock, so a run at 14:05:09 gets the time part 020509, the same as one at
                // 02:05:09.
                string local_file_path = System.Configuration.ConfigurationManager.AppSettings["OrdPath"] + System.Configuration.ConfigurationManager.AppSettings["OrdFileName"] + "-" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".co";

                FileProcessor.WriteToFile("Local File Path:" + local_file_path, errorPath);
                WriteFile(local_file_path);
                // Called even when WriteFile wrote nothing; in that case the upload step only logs
                // that the file is missing.
                UploadFiletoSFTP(local_file_path);
                // Runs after the upload whether or not a file existed, but is skipped when an
                // earlier step throws, because control jumps to the catch.
                order.UpdateOrderSentToIXRERIAFlag();
                FileProcessor.WriteToFile("Send Order To IXRERIA Service stopped {0}", errorPath);
            }
            catch (Exception ex)
            {
                FileProcessor.WriteToFile("Send Order to IXRERIA Service Error on: {0} " + ex.Message + ex.StackTrace, errorPath);
            }
        }

        private static void UploadFiletoSFTP(string path)
        {
            // No file exists here when WriteFile found no customers or no orders.
            if (File.Exists(path))
            {
                // Built from a second DateTime.Now read, so its timestamp can differ from the
                // local name's; this path appears only in the log lines, while the upload receives
                // the inbox directory and the local path.
                string server_file_path = System.Configuration.ConfigurationManager.AppSettings["FTPPath"] + System.Configuration.ConfigurationManager.AppSettings["OrdFileName"] + "-" + DateTime.Now.ToString("MMddyyyy-hhmmss") + ".co";
                string sftpPath = System.Configuration.ConfigurationManager.AppSettings["SFTPInboxDirectory"];
                FileProcessor.WriteToFile("Server File Path:" + server_file_path, errorPath);
                FileProcessorWinSCP.UploadFile(sftpPath, path, errorPath);
                FileProcessor.WriteToFile("Upload Done  Successfully for " + server_file_path, errorPath);
            }
            else
            {
                FileProcessor.WriteToFile("ERROR File Does not exists for path : " + path, errorPath);
            }
        }

        private void WriteFile(string path)
        {
            try
            {
                MasterCustomerCreditInformationModel mCreditCuntionModel = new MasterCustomerCreditInformationModel();

                CreditOrderModel orderModel = order.GetCustomerOrder();
                // Null or empty customer data, like an empty order list further down, produces
                // only a log line and no file.
                if (orderModel != null && orderModel.CustomerList != null && orderModel.CustomerList.Count() > 0)
                {
                    // Sorting by type lets each change of type close one subtotal block; OrderBy
                    // puts null types before any value, and Id breaks ties within a type.
                    var customerList = orderModel.CustomerList.OrderBy(x => x.RefactorCustomerType).ThenBy(x => x.Id);
                    var ordRec = orderModel.OrderList;
                    if (ordRec != null && ordRec.Count() > 0)
                    {
                        // The file is created only once there are both customers and orders; a
                        // file already at this path is overwritten.
                        StreamWriter writer = new StreamWriter(path);
                        CreditOrderSubTotalRecordModel SubTotalRecord = new CreditOrderSubTotalRecordModel();
                        CreditOrderTotalRecordModel TotalRecord = new CreditOrderTotalRecordModel();
                        // The first customer in sorted order seeds the current type, so the first
                        // iteration does not emit an empty subtotal row.
                        var customerType = (customerList.Select(cust => cust).FirstOrDefault());

                        FileProcessor.WriteToFile("Refactor Customer Type : " + (customerType != null ? customerType.ClientNo : ""), errorPath);
                        int RefactorCustomerType = (customerType != null && customerType.RefactorCustomerType != null) ? customerType.RefactorCustomerType.Value : 0;
                        foreach (var cust in customerList)
                        {
                            // The comparison counts a null type as 0, the same value line 97 then
                            // sets as the key, so a null type matches a seed of 0.
                            if (RefactorCustomerType != (cust.RefactorCustomerType ?? 0))
                            {
                                // SubTotalRecord.ClientNo still holds the previous customer's
                                // client number here, so the subtotal row carries the closing
                                // group's last client.
                                WriteSubTotalRecord(writer, SubTotalRecord, TotalRecord);
                                FileProcessor.WriteToFile("Refactor Customer Type : " + cust.ClientNo, errorPath);
                            }
                            WriteCustomerRecord(writer, SubTotalRecord, cust);

                            // Orders are matched by CustomerId, scanning the full order list for
                            // each customer; an order whose CustomerId matches no listed customer
                            // is never written.
                            var lstOrdRecords = ordRec.Where(x => x.CustomerId == cust.CustomerId);
                            // The order count is added up front, while amounts are added row by
                            // row in WriteOrderRecord.
                            SubTotalRecord.TotalOrders = SubTotalRecord.TotalOrders + lstOrdRecords.Count();
                            foreach (var ord in lstOrdRecords)
                            {
                                WriteOrderRecord(writer, SubTotalRecord, ord);
                            }
                            RefactorCustomerType = cust == null ? 0 : cust.RefactorCustomerType ?? 0;
                        }
                        // Closes the last group and rolls its counts into TotalRecord, which must
                        // happen before WriteTotalRecord. Example: customers of types 0, 0 and 1
                        // with 2, 1 and 3 orders give subtotals of 2 customers and 3 orders, then
                        // 1 customer and 3 orders, and a total of 3 customers and 6 orders.
                        WriteSubTotalRecord(writer, SubTotalRecord, TotalRecord);
                        WriteTotalRecord(writer, TotalRecord);
                        // Closing flushes the buffered rows, so the File.Exists check in the
                        // upload step sees the complete file.
                        writer.Close();
                    }
                    else
                    {
                        FileProcessor.WriteToFile("No Orders to Send to IXRERIA {0}", errorPath);
                    }
                }
                else
                {
                    FileProcessor.WriteToFile("No Orders to Send to IXRERIA {0}", errorPath);
                }
            }
            catch (Exception ex)
            {
                // Hands the error to GenerateAndUploadOrderFile, whose catch logs it; the upload
                // and the flag update then do not run.
                throw ex;
            }
        }


        /// <summary>
        /// Stores the customer's ClientNo as the label for the next subtotal row and counts one
        /// customer in the current group.
        /// </summary>
        private static void WriteCustomerRecord(StreamWriter writer, CreditOrderSubTotalRecordModel SubTotalRecord, CustomerRecordModel customerList)
        {
            SubTotalRecord.ClientNo = customerList.ClientNo;
            var sbilderCustomer = new System.Text.StringBuilder();
            sbilderCustomer = generateCustomerRowData(customerList);
            writer.WriteLine(sbilderCustomer);
            FileProcessor.WriteToFile("Customer No : " + customerList.CustomerNo, errorPath);
            SubTotalRecord.TotalCustomers = SubTotalRecord.TotalCustomers + 1;
        }

        private static void WriteOrderRecord(StreamWriter writer, CreditOrderSubTotalRecordModel SubTotalRecord, CreditOrderRecordModel ord)
        {
            var stringBuilderOrders = generateOrderRowData(ord);
            writer.WriteLine(stringBuilderOrders);
            FileProcessor.WriteToFile("Order No : " + ord.OrderNo, errorPath);
            // OrderAmount must have a value, because .Value on an empty nullable throws.
            // Math.Round with no mode rounds halves to even, so 12.5 adds 12 and 13.5 adds 14; the
            // row uses the same rounding, so row amounts and subtotals agree.
            SubTotalRecord.TotalOrderAmount = SubTotalRecord.TotalOrderAmount + Math.Round(ord.OrderAmount.Value);
        }
        private static System.Text.StringBuilder generateOrderRowData(CreditOrderRecordModel ord)
        {
            var sbilderOrders = new System.Text.StringBuilder();
            // Every field is padded to a fixed width, but PadRight and PadLeft never truncate, so
            // an over-long value shifts all later fields; with fields in range the row is 170
            // characters, the same as the subtotal and total rows.
            sbilderOrders.Append(ord.ClientNo.PadRight(4, ' '));
            sbilderOrders.Append("".PadLeft(1, ' '));//CustomerTypePL90.18 
            sbilderOrders.Append("".PadLeft(1, ' '));//Currency Indicator
            sbilderOrders.Append("R".PadLeft(1, ' '));//Record Type
            if (ord.customerNo != null)
            {
                // The number is zero-filled on the left to 7 and then on the right to 15, so
                // "1234" becomes "0001234" and then "000123400000000"; a null number becomes 15
                // spaces.
                String front = ord.customerNo.PadLeft(7, '0');
                sbilderOrders.Append(front.PadRight(15, '0'));//Rec Bill to balance
            }
            else
            {
                sbilderOrders.Append("".PadRight(15));
            }
            if (ord.OrderNo != null)
            {
                sbilderOrders.Append(ord.OrderNo.PadRight(22, ' ')); //Order Reference
            }
            else
            {
                sbilderOrders.Append("".PadRight(22));
            }
            // The rounded amount has at least 8 digits and no decimal point, so 1234.6 becomes
            // "00001235".
            sbilderOrders.Append(String.Format("{0:00000000}", Math.Round(ord.OrderAmount.Value))); //Invoice Amount
            sbilderOrders.Append("".PadLeft(1, ' '));//Date Convention
            sbilderOrders.Append(String.Format("{0:MMddyy}", ord.StartingShipDate)); //Beginning Invoice Date
            sbilderOrders.Append(String.Format("{0:000}", ord.TermDays)); //Terms
            sbilderOrders.Append(String.Format("{0:MMddyy}", ord.EndingShipDate)); //Ending Invoice Date
            sbilderOrders.Append("".PadLeft(1, ' '));//Invoice Type
            sbilderOrders.Append("".PadLeft(101, ' '));//filler
            return sbilderOrders;
        }
        private static System.Text.StringBuilder generateCustomerRowData(CustomerRecordModel customerList)
        {
            var sbilderCustomer = new System.Text.StringBuilder();
            // ClientNo, CustomerName and CustomerAddress1 are padded without a null check, so a
            // null in any of them throws; the other text fields fall back to blanks of their
            // width.
            sbilderCustomer.Append(customerList.ClientNo.PadRight(4, ' '));
            // Padding "A" on the left to width 3 gives two spaces followed by "A".
            sbilderCustomer.Append("A".PadLeft(3, ' '));
            if (customerList.CustomerNo != null)
            {
                String front = customerList.CustomerNo.PadLeft(7, '0');
                sbilderCustomer.Append(front.PadRight(15, '0'));
            }
            else
            {
                sbilderCustomer.Append("".PadRight(15));
            }
            sbilderCustomer.Append(customerList.CustomerName.PadRight(30, ' '));
            sbilderCustomer.Append(customerList.CustomerAddress1.PadRight(30, ' '));
            if (customerList.CustomerAddress2 != null)
            {
                sbilderCustomer.Append(customerList.CustomerAddress2.PadRight(30, ' '));
            }
            else
            {
                sbilderCustomer.Append("".PadRight(30));
            }

            if (!string.IsNullOrEmpty(customerList.City))
            {
                sbilderCustomer.Append(customerList.City.PadRight(17, ' '));
            }
            else
            {
                sbilderCustomer.Append("".PadRight(17, ' '));
            }

            if (!string.IsNullOrEmpty(customerList.State))
            {
                sbilderCustomer.Append(customerList.State.PadRight(2, ' '));
            }
            else
            {
                sbilderCustomer.Append("".PadRight(2, ' '));
            }

            string postalCode = "";
            if (!string.IsNullOrEmpty(customerList.zip))
            {
                // Drops everything except letters and digits before zero-filling on the left to 9:
                // "12345-6789" gives "123456789" and "12345" gives "000012345".
                postalCode = System.Text.RegularExpressions.Regex.Replace(customerList.zip, "[^0-9a-zA-Z]+", "");
            }
            sbilderCustomer.Append(postalCode.PadLeft(9, '0'));

            if (customerList.Country != null)
            {
                sbilderCustomer.Append(customerList.Country.PadRight(17, ' '));
            }
            else
            {
                sbilderCustomer.Append("".PadRight(17));
            }

            //*********start : Phone Formatting ******

            if (customerList.Countrycode != null)
            {
                sbilderCustomer.Append(customerList.Countrycode.PadRight(3, ' '));
            }
            else
            {
                sbilderCustomer.Append("".PadRight(3, ' '));
            }

            // Before the phone the row is 160 characters when fields fit; the phone adds 10 spaces
            // when missing, or a digit string of whatever length is left.
            string phonenumber = formatPhoneNumber(customerList.PhoneNumber);
            sbilderCustomer.Append(phonenumber);
            //*********End : Phone Formatting ******
            return sbilderCustomer;
        }

        private static string formatPhoneNumber(string phonenumber)
        {
            string finalNumber = "";
            if (!string.IsNullOrEmpty(phonenumber))
            {
                // Example: "555-123-4567" has 12 characters, so it is not cut and yields
                // "5551234567"; "555-123-4567 x89" has 16, so only "555" is kept.
                if (phonenumber.Length > 12 && phonenumber.IndexOf("-") >= 0)
                {
                    // For input longer than 12 characters that contains a "-", this keeps the text
                    // before the first "-". Without a "-" the number is kept whole.
                    phonenumber = phonenumber.Substring(0, phonenumber.IndexOf("-")).Trim();
                }
                // Checked again because cutting at a leading "-" leaves an empty string, which is
                // returned as "" rather than as padded blanks.
                if (!string.IsNullOrEmpty(phonenumber))
                {
                    finalNumber = System.Text.RegularExpressions.Regex.Replace(phonenumber, "[^0-9]", "");
                }

            }
            else
            {
                // Only null or empty input gets 10 spaces; digit results carry no padding.
                finalNumber = finalNumber.PadRight(10);
            }
            return finalNumber;
        }
        private static void WriteSubTotalRecord(StreamWriter writer, CreditOrderSubTotalRecordModel SubTotalRecord, CreditOrderTotalRecordModel TotalRecord)
        {
            var subTotalRow = new System.Text.StringBuilder();
            // Layout: client number, "99", "S", fifteen 9s, the customer and order counts as 6
            // digits each, 6 blanks, the amount as 12 digits and 118 blanks, 170 characters when
            // fields fit.
            subTotalRow.Append(SubTotalRecord.ClientNo.PadRight(4, ' '));
            subTotalRow.Append("99");
            subTotalRow.Append("S");
            subTotalRow.Append("999999999999999");
            subTotalRow.Append(String.Format("{0:000000}", SubTotalRecord.TotalCustomers));
            subTotalRow.Append(String.Format("{0:000000}", SubTotalRecord.TotalOrders));
            subTotalRow.Append("".PadLeft(6, ' '));
            subTotalRow.Append(String.Format("{0:000000000000}", Math.Round(SubTotalRecord.TotalOrderAmount)));
            subTotalRow.Append("".PadLeft(118, ' '));
            // The group's counts and amount are added to TotalRecord and then zeroed, so the next
            // group starts from 0; ClientNo is not reset, but the next customer row overwrites it.
            TotalRecord.TotalOrders = TotalRecord.TotalOrders + SubTotalRecord.TotalOrders;
            SubTotalRecord.TotalOrders = 0;
            TotalRecord.TotalCustomers = TotalRecord.TotalCustomers + SubTotalRecord.TotalCustomers;
            SubTotalRecord.TotalCustomers = 0;
            TotalRecord.TotalOrderAmount = TotalRecord.TotalOrderAmount + SubTotalRecord.TotalOrderAmount;
            SubTotalRecord.TotalOrderAmount = 0;
            writer.WriteLine(subTotalRow);
        }

        private static void WriteTotalRecord(StreamWriter writer, CreditOrderTotalRecordModel TotalRecord)
        {
            var totalRow = new System.Text.StringBuilder();
            // Uses the same leading layout as a subtotal row, but with "9999" as the client and
            // "T" as the type, followed by 12 blanks, the run date as MMddyy and 100 blanks, also
            // 170 characters.
            totalRow.Append("9999");
            totalRow.Append("99");
            totalRow.Append("T");
            totalRow.Append("999999999999999");
            totalRow.Append(String.Format("{0:000000}", TotalRecord.TotalCustomers));
            totalRow.Append(String.Format("{0:000000}", TotalRecord.TotalOrders));
            totalRow.Append("".PadLeft(6, ' '));
            totalRow.Append(String.Format("{0:000000000000}", Math.Round(TotalRecord.TotalOrderAmount)));
            totalRow.Append("".PadLeft(12, ' '));
            totalRow.Append(System.DateTime.Now.ToString("MMddyy"));
            totalRow.Append("".PadLeft(100, ' '));
            writer.WriteLine(totalRow);
        }
    }
}
