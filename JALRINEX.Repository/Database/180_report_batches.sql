-- The procedures of the report batches, as PostgreSQL functions.
-- Written from their callers (the repositories' EXEC text), the result classes they read and the tables.
-- Shared rules used below:
--   * an invoice is on the books when its assignment is approved (WorkFlowRule 16 AssignmentApproved),
--     the invoice is active, not paid and not charged back; its open balance is InvoiceAmount - PaidAmount;
--   * an invoice's age is counted in days from its invoice date to the as-of date;
--   * funds employed of a client = advances + fees - collections of its active transactions;
--   * a client's name is ClientDetail.CompanyName, its number, loan type, recourse and account executive
--     come from MasterClientSetup.

-- Open invoices as of a date, with their client and customer (helper of the functions below).
CREATE OR REPLACE FUNCTION dbo.r18_openinvoices(p_asof timestamptz)
RETURNS TABLE("InvoiceId" int, "ClientId" int, "CustomerId" int, "InvoiceNo" text, "InvoiceDate" timestamptz,
              "InvoiceDueDate" timestamptz, "Balance" numeric, "AgeDays" int, "DueDays" int, "IsEligible" bool,
              "IsVerified" bool, "DocumentType" int)
LANGUAGE sql STABLE AS $$
    SELECT i."Id", a."ClientId", i."CustomerId", i."InvoiceNo"::text, i."InvoiceDate", i."InvoiceDueDate",
           COALESCE(i."InvoiceAmount", 0) - CASE WHEN i."PaidDate" <= p_asof THEN COALESCE(i."PaidAmount", 0) ELSE 0 END,
           (p_asof::date - COALESCE(i."InvoiceDate", a."AssignmentDate")::date),
           (p_asof::date - COALESCE(i."InvoiceDueDate", i."InvoiceDate", a."AssignmentDate")::date),
           COALESCE(i."IsEligible", true), COALESCE(i."IsVerified", false), i."DocumentType"
    FROM dbo."Invoice" i
    JOIN dbo."Assignment" a ON a."Id" = i."AssignmentId"
    WHERE a."WorkFlowRuleId" = 16 AND COALESCE(a."IsActive", true) AND COALESCE(i."IsActive", true)
      AND COALESCE(a."ApprovedDate", a."AssignmentDate") <= p_asof
      AND NOT (COALESCE(i."IsPaid", false) AND COALESCE(i."PaidDate", p_asof) <= p_asof)
      AND NOT (COALESCE(i."IsChargeBack", false) AND COALESCE(i."ChargeBackDate", p_asof) <= p_asof)
$$;

-- Funds employed of each client as of a date.
-- Not dbo.jalrinex_fn_subloanbalance (120): per client, participant rows in, WriteOff and reversed rows out, p_asof included.
CREATE OR REPLACE FUNCTION dbo.r18_fundsemployed(p_asof timestamptz)
RETURNS TABLE("ClientId" int, "FundsEmployed" numeric, "Fees" numeric)
LANGUAGE sql STABLE AS $$
    SELECT t."ClientId",
           SUM(COALESCE(t."ClientAdvances", 0) + COALESCE(t."Fees", 0) - COALESCE(t."CollectedAmount", 0)),
           SUM(COALESCE(t."Fees", 0))
    FROM dbo."Transaction" t
    WHERE COALESCE(t."IsActive", true) AND t."DateReversed" IS NULL AND t."ClientId" IS NOT NULL
      AND COALESCE(t."DateApproved", t."CreatedOn") <= p_asof
    GROUP BY t."ClientId"
$$;

-- Sales of the invoices posted in a period (shared by the daily and monthly sales reports).
CREATE OR REPLACE FUNCTION dbo.r18_sales(p_from date, p_to date)
RETURNS TABLE("ClientName" text, "AssignmentPostingDate" timestamp, "AssignmentNumber" text, "JALRINEXCustomerNumber" text,
              "RefactoredCustomerNo" text, "CustomerName" text, "AddressLine1" text, "AddressLine2" text, "City" text,
              "State" text, "Zip" text, "PhoneNumber" text, "InvoiceNumber" text, "InvoiceDate" timestamp,
              "InvoiceDueDate" timestamp, "TermsType" text, "PONumber" text, "GrossAmount" numeric, "InvoiceAmount" numeric,
              "Surcharge" text, "CreditInsured" text)
LANGUAGE sql STABLE AS $$
    SELECT c."CompanyName"::text, COALESCE(a."ApprovedDate", a."AssignmentDate")::timestamp, a."AssignmentNumber"::text,
           cu."CustomerNo"::text, cci."RefactoredCustomerNo"::text, cu."CustomerName"::text, cu."Address1"::text,
           cu."Address2"::text, cu."City"::text, cu."State"::text, cu."Zip"::text, cu."Phone"::text, i."InvoiceNo"::text,
           i."InvoiceDate"::timestamp, i."InvoiceDueDate"::timestamp, te."TermsName"::text, i."PONumber"::text,
           i."GrossAmount", i."InvoiceAmount",
           CASE WHEN COALESCE(cci."Surcharge", false) THEN 'Yes' ELSE 'No' END,
           CASE WHEN COALESCE(cci."CreditInsured", false) THEN 'Yes' ELSE 'No' END
    FROM dbo."Invoice" i
    JOIN dbo."Assignment" a ON a."Id" = i."AssignmentId"
    JOIN dbo."ClientDetail" c ON c."Id" = a."ClientId"
    LEFT JOIN dbo."CustomerDetail" cu ON cu."Id" = i."CustomerId"
    LEFT JOIN dbo."CustomerCreditInsurance" cci ON cci."CustomerId" = i."CustomerId"
    LEFT JOIN dbo."Terms" te ON te."Id" = i."TermsId"
    WHERE a."WorkFlowRuleId" = 16 AND COALESCE(i."IsActive", true)
      AND COALESCE(a."ApprovedDate", a."AssignmentDate")::date BETWEEN p_from AND p_to
    ORDER BY c."CompanyName", a."AssignmentNumber", i."InvoiceNo"
$$;

-- DailySalesReportRepository: EXEC [JALRINEX_SP_GetDailySalesReport] @DATE — invoices posted on that day.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetDailySalesReport(p_date timestamptz)
RETURNS TABLE("ClientName" text, "AssignmentPostingDate" timestamp, "AssignmentNumber" text, "JALRINEXCustomerNumber" text,
              "RefactoredCustomerNo" text, "CustomerName" text, "AddressLine1" text, "AddressLine2" text, "City" text,
              "State" text, "Zip" text, "PhoneNumber" text, "InvoiceNumber" text, "InvoiceDate" timestamp,
              "InvoiceDueDate" timestamp, "TermsType" text, "PONumber" text, "GrossAmount" numeric, "InvoiceAmount" numeric,
              "Surcharge" text, "CreditInsured" text)
LANGUAGE sql STABLE AS $$
    SELECT * FROM dbo.r18_sales(p_date::date, p_date::date)
$$;

-- MonthlySalesReportRepository: EXEC [JALRINEX_SP_GetMonthlySalesReport] @DATE — invoices posted in the month
-- before the run date (the batch runs at the start of a month).
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetMonthlySalesReport(p_date timestamptz)
RETURNS TABLE("ClientName" text, "AssignmentPostingDate" timestamp, "AssignmentNumber" text, "JALRINEXCustomerNumber" text,
              "RefactoredCustomerNo" text, "CustomerName" text, "AddressLine1" text, "AddressLine2" text, "City" text,
              "State" text, "Zip" text, "PhoneNumber" text, "InvoiceNumber" text, "InvoiceDate" timestamp,
              "InvoiceDueDate" timestamp, "TermsType" text, "PONumber" text, "GrossAmount" numeric, "InvoiceAmount" numeric,
              "Surcharge" text, "CreditInsured" text)
LANGUAGE sql STABLE AS $$
    SELECT * FROM dbo.r18_sales((date_trunc('month', p_date::date) - interval '1 month')::date,
                                (date_trunc('month', p_date::date) - interval '1 day')::date)
$$;

-- The general-ledger accounts the transactions post to: one account per amount column of Transaction
-- (positive amounts are debits, negative ones credits).
CREATE OR REPLACE FUNCTION dbo.r18_glmovements(p_from timestamptz, p_to timestamptz)
RETURNS TABLE("AccountNumber" text, "AccountName" text, "Amount" numeric)
LANGUAGE sql STABLE AS $$
    SELECT acc.no, acc.name, acc.amount
    FROM dbo."Transaction" t
    CROSS JOIN LATERAL (VALUES
        ('1100', 'Collateral', t."CollateralAmount"),
        ('1200', 'Client Advances', t."ClientAdvances"),
        ('1300', 'Collections', -t."CollectedAmount"),
        ('2100', 'Reserves', t."TotalReserves"),
        ('4100', 'Discounts', t."Discounts"),
        ('4200', 'Fees', t."Fees"),
        ('5100', 'Write Off', t."WriteOff")) AS acc(no, name, amount)
    WHERE COALESCE(t."IsActive", true) AND t."DateReversed" IS NULL AND acc.amount IS NOT NULL AND acc.amount <> 0
      AND COALESCE(t."DateApproved", t."CreatedOn") >= COALESCE(p_from, '-infinity'::timestamptz)
      AND COALESCE(t."DateApproved", t."CreatedOn") < p_to
$$;

-- GLTrialBalanceReportRepository: EXEC [JALRINEX_SP_GetGLTrialBalance] @DATE — per account: balance before the
-- day, the day's debits and credits, and the balance at its end.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetGLTrialBalance(p_date timestamptz)
RETURNS TABLE("Date" timestamp, "AccountNumber" text, "AccountName" text, "BeginningBalance" numeric,
              "DebitAmount" numeric, "CreditAmount" numeric, "EndingBalance" numeric)
LANGUAGE sql STABLE AS $$
    WITH d AS (SELECT p_date::date::timestamptz AS day_start, (p_date::date + 1)::timestamptz AS day_end),
    before AS (SELECT m."AccountNumber", m."AccountName", SUM(m."Amount") AS amt
               FROM d, dbo.r18_glmovements(NULL, d.day_start) m GROUP BY 1, 2),
    today AS (SELECT m."AccountNumber", m."AccountName",
                     SUM(CASE WHEN m."Amount" > 0 THEN m."Amount" ELSE 0 END) AS dr,
                     SUM(CASE WHEN m."Amount" < 0 THEN -m."Amount" ELSE 0 END) AS cr
              FROM d, dbo.r18_glmovements(d.day_start, d.day_end) m GROUP BY 1, 2)
    SELECT p_date::date::timestamp, COALESCE(b."AccountNumber", t."AccountNumber"), COALESCE(b."AccountName", t."AccountName"),
           COALESCE(b.amt, 0), COALESCE(t.dr, 0), COALESCE(t.cr, 0), COALESCE(b.amt, 0) + COALESCE(t.dr, 0) - COALESCE(t.cr, 0)
    FROM before b FULL JOIN today t ON t."AccountNumber" = b."AccountNumber"
    ORDER BY 2
$$;

-- MonthlyGLTrialBalanceReportRepository: EXEC [JALRINEX_SP_GetMonthlyGLTrialBalance] @DATE — per account, the
-- debits and credits of the month before the run date, dated at that month's end.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetMonthlyGLTrialBalance(p_date timestamptz)
RETURNS TABLE("Date" timestamp, "AccountNumber" text, "AccountName" text, "DebitAmount" numeric, "CreditAmount" numeric)
LANGUAGE sql STABLE AS $$
    SELECT (date_trunc('month', p_date::date) - interval '1 day')::timestamp, m."AccountNumber", m."AccountName",
           SUM(CASE WHEN m."Amount" > 0 THEN m."Amount" ELSE 0 END),
           SUM(CASE WHEN m."Amount" < 0 THEN -m."Amount" ELSE 0 END)
    FROM dbo.r18_glmovements((date_trunc('month', p_date::date) - interval '1 month')::timestamptz,
                             date_trunc('month', p_date::date)::timestamptz) m
    GROUP BY m."AccountNumber", m."AccountName"
    ORDER BY 2
$$;

-- MonthlyAgingReportRespository: EXEC [JALRINEX_SP_GetARAgingReport] — open AR per client and customer.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetARAgingReport()
RETURNS TABLE("ClientName" text, "CustomerName" text, "Balance" numeric)
LANGUAGE sql STABLE AS $$
    SELECT c."CompanyName"::text, cu."CustomerName"::text, SUM(o."Balance")
    FROM dbo.r18_openinvoices(now()) o
    JOIN dbo."ClientDetail" c ON c."Id" = o."ClientId"
    JOIN dbo."CustomerDetail" cu ON cu."Id" = o."CustomerId"
    GROUP BY c."CompanyName", cu."CustomerName"
    ORDER BY 1, 2
$$;

-- MonthlyAgingReportRespository: EXEC [JALRINEX_SP_GetCustomerAgingReport] — open AR per customer.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetCustomerAgingReport()
RETURNS TABLE("CustomerName" text, "Balance" numeric)
LANGUAGE sql STABLE AS $$
    SELECT cu."CustomerName"::text, SUM(o."Balance")
    FROM dbo.r18_openinvoices(now()) o
    JOIN dbo."CustomerDetail" cu ON cu."Id" = o."CustomerId"
    GROUP BY cu."CustomerName"
    ORDER BY 1
$$;

-- InvoiceDateAgingRepository: EXEC [JALRINEX_SP_GetCustomerInvoiceDateAging] — open AR per customer in buckets
-- of days since the invoice date.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetCustomerInvoiceDateAging()
RETURNS TABLE("CustomerName" text, "CustomerNo" text, "Days_1_30" numeric, "Days_31_60" numeric, "Days_61_90" numeric,
              "Days_91_120" numeric, "Days_above120" numeric, "Total" numeric)
LANGUAGE sql STABLE AS $$
    SELECT cu."CustomerName"::text, cu."CustomerNo"::text,
           SUM(o."Balance") FILTER (WHERE o."AgeDays" <= 30),
           SUM(o."Balance") FILTER (WHERE o."AgeDays" BETWEEN 31 AND 60),
           SUM(o."Balance") FILTER (WHERE o."AgeDays" BETWEEN 61 AND 90),
           SUM(o."Balance") FILTER (WHERE o."AgeDays" BETWEEN 91 AND 120),
           SUM(o."Balance") FILTER (WHERE o."AgeDays" > 120),
           SUM(o."Balance")
    FROM dbo.r18_openinvoices(now()) o
    JOIN dbo."CustomerDetail" cu ON cu."Id" = o."CustomerId"
    GROUP BY cu."CustomerName", cu."CustomerNo"
    ORDER BY 1
$$;

-- MonthlyDebtorReviewReportRepository: EXEC [JALRINEX_SP_GetMonthlyDebtorReviewReport] — per client and
-- customer: the customer's AR with the client, the client's and the customer's total AR, the concentration,
-- dilution (charge-backs / sales) and DSO (AR / average daily sales) over 3, 6, 9 and 12 months, and the
-- customer's credit review dates.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetMonthlyDebtorReviewReport()
RETURNS TABLE("CustomerName" text, "TotalAR_Balance_Customer" text, "ClientName" text, "ReviewDate" text,
              "NextReviewDate" text, "Client_Customer_AR_Balance" numeric, "Client_TotalAR_Balance" numeric,
              "Concentration" numeric, "Dilution3Months" numeric, "Dilution6Months" numeric, "Dilution9Months" numeric,
              "Dilution12Months" numeric, "DSO3Months" numeric, "DSO6Months" numeric, "DSO9Months" numeric,
              "DSO12Months" numeric)
LANGUAGE sql STABLE AS $$
    WITH ar AS (SELECT o."ClientId", o."CustomerId", SUM(o."Balance") AS bal
                FROM dbo.r18_openinvoices(now()) o GROUP BY 1, 2),
    inv AS (SELECT a."ClientId", i."CustomerId", COALESCE(a."ApprovedDate", a."AssignmentDate") AS posted,
                   COALESCE(i."InvoiceAmount", 0) AS amount, i."IsChargeBack", i."ChargeBackDate"
            FROM dbo."Invoice" i JOIN dbo."Assignment" a ON a."Id" = i."AssignmentId"
            WHERE a."WorkFlowRuleId" = 16 AND COALESCE(i."IsActive", true)),
    m AS (SELECT ar."ClientId", ar."CustomerId", ar.bal, n,
                 (SELECT SUM(amount) FROM inv WHERE inv."ClientId" = ar."ClientId" AND inv."CustomerId" = ar."CustomerId"
                     AND inv.posted >= now() - make_interval(months => n)) AS sales,
                 (SELECT SUM(amount) FROM inv WHERE inv."ClientId" = ar."ClientId" AND inv."CustomerId" = ar."CustomerId"
                     AND COALESCE(inv."IsChargeBack", false) AND inv."ChargeBackDate" >= now() - make_interval(months => n)) AS cb
          FROM ar CROSS JOIN (VALUES (3), (6), (9), (12)) v(n)),
    r AS (SELECT "ClientId", "CustomerId", bal,
                 MAX(CASE WHEN n = 3 THEN COALESCE(cb, 0) * 100 / NULLIF(sales, 0) END) AS d3,
                 MAX(CASE WHEN n = 6 THEN COALESCE(cb, 0) * 100 / NULLIF(sales, 0) END) AS d6,
                 MAX(CASE WHEN n = 9 THEN COALESCE(cb, 0) * 100 / NULLIF(sales, 0) END) AS d9,
                 MAX(CASE WHEN n = 12 THEN COALESCE(cb, 0) * 100 / NULLIF(sales, 0) END) AS d12,
                 MAX(CASE WHEN n = 3 THEN bal / NULLIF(sales / 91.0, 0) END) AS s3,
                 MAX(CASE WHEN n = 6 THEN bal / NULLIF(sales / 182.0, 0) END) AS s6,
                 MAX(CASE WHEN n = 9 THEN bal / NULLIF(sales / 273.0, 0) END) AS s9,
                 MAX(CASE WHEN n = 12 THEN bal / NULLIF(sales / 365.0, 0) END) AS s12
          FROM m GROUP BY 1, 2, 3)
    SELECT cu."CustomerName"::text,
           to_char((SELECT SUM(x.bal) FROM ar x WHERE x."CustomerId" = r."CustomerId"), 'FM999999999990.00'),
           c."CompanyName"::text, to_char(cci."ReviewDate", 'MM/DD/YYYY'), to_char(cci."NextReviewDate", 'MM/DD/YYYY'),
           r.bal, ct.total, round(r.bal * 100 / NULLIF(ct.total, 0), 2),
           round(r.d3, 2), round(r.d6, 2), round(r.d9, 2), round(r.d12, 2),
           round(r.s3, 2), round(r.s6, 2), round(r.s9, 2), round(r.s12, 2)
    FROM r
    JOIN dbo."ClientDetail" c ON c."Id" = r."ClientId"
    JOIN dbo."CustomerDetail" cu ON cu."Id" = r."CustomerId"
    JOIN (SELECT "ClientId", SUM(bal) AS total FROM ar GROUP BY 1) ct ON ct."ClientId" = r."ClientId"
    LEFT JOIN dbo."CustomerCreditInsurance" cci ON cci."CustomerId" = r."CustomerId"
    ORDER BY c."CompanyName", cu."CustomerName"
$$;

-- MonthlyLoanBalanceComparisonRepository: EXEC [JALRINEX_SP_MonthEndLoanBalanceComparison] — the loan balance of
-- each client sub-loan at the end of the previous month as each source holds it: the availability report, the
-- estimated-fee (interest) records, and the transactions (which the dashboard, the loan ledger and the
-- transaction report all sum).
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_MonthEndLoanBalanceComparison()
RETURNS TABLE("ClientName" text, "MonthEnd" timestamp, "SubLoan" text, "LoanBalanceAvailabilityReport" numeric,
              "LoanBalanceInterestStatement" numeric, "DashBoradLoanBalance" numeric, "LoanLedgerLoanBalance" numeric,
              "TransactionLoanBalance" numeric)
LANGUAGE sql STABLE AS $$
    WITH me AS (SELECT (date_trunc('month', now()) - interval '1 day')::date AS d),
    tx AS (SELECT t."SubLoanSetupId",
                  SUM(COALESCE(t."ClientAdvances", 0) + COALESCE(t."Fees", 0) - COALESCE(t."CollectedAmount", 0)) AS bal
           FROM dbo."Transaction" t, me
           WHERE COALESCE(t."IsActive", true) AND t."DateReversed" IS NULL
             AND COALESCE(t."DateApproved", t."CreatedOn")::date <= me.d
           GROUP BY 1)
    SELECT c."CompanyName"::text, me.d::timestamp, s."SubLoanNo"::text,
           COALESCE((SELECT ar."FundsEmployed" FROM dbo."AvailabilityReport" ar
                     WHERE ar."SubLoanSetupId" = s."Id" AND ar."OverAdvanceDate"::date <= me.d
                     ORDER BY ar."OverAdvanceDate" DESC LIMIT 1), 0),
           COALESCE((SELECT f."FundsEmployed" FROM dbo."ClientEstimatedFee" f
                     WHERE f."SubLoanSetupId" = s."Id" AND f."EstimatedFeeDate"::date <= me.d
                     ORDER BY f."EstimatedFeeDate" DESC LIMIT 1), 0),
           COALESCE(tx.bal, 0), COALESCE(tx.bal, 0), COALESCE(tx.bal, 0)
    FROM dbo."SubLoanSetup" s
    CROSS JOIN me
    JOIN dbo."ClientDetail" c ON c."Id" = s."ClientId"
    LEFT JOIN tx ON tx."SubLoanSetupId" = s."Id"
    WHERE COALESCE(s."IsActive", true) AND COALESCE(s."ParticipantId", 0) = 0
    ORDER BY 1, 3
$$;

-- Per client: name, status, loan type, recourse, gross AR, funds employed and invoice counts (helper of the
-- verification analysis report).
CREATE OR REPLACE FUNCTION dbo.r18_clientar(p_asof timestamptz)
RETURNS TABLE("ClientId" int, "ClientName" text, "Status" text, "LoanType" text, "RecourseNonRecourse" text,
              "GrossAR" numeric, "FundsEmployed" numeric, "InvoiceCount" int, "VerifiedInvoices" int, "AmountVerified" numeric)
LANGUAGE sql STABLE AS $$
    SELECT c."Id", c."CompanyName"::text,
           CASE WHEN COALESCE(c."IsActive", true) THEN 'Active' ELSE 'Inactive' END,
           lt."Type"::text,
           CASE WHEN mc."Recourse" = 1 THEN 'Recourse' ELSE 'Non-Recourse' END,
           COALESCE(SUM(o."Balance"), 0), COALESCE(fe."FundsEmployed", 0),
           COUNT(o."InvoiceId")::int, (COUNT(o."InvoiceId") FILTER (WHERE o."IsVerified"))::int,
           COALESCE(SUM(o."Balance") FILTER (WHERE o."IsVerified"), 0)
    FROM dbo."ClientDetail" c
    LEFT JOIN dbo."MasterClientSetup" mc ON mc."ClientId" = c."Id"
    LEFT JOIN dbo."LoanType" lt ON lt."Id" = mc."MasterLoanType"
    LEFT JOIN dbo.r18_openinvoices(p_asof) o ON o."ClientId" = c."Id"
    LEFT JOIN dbo.r18_fundsemployed(p_asof) fe ON fe."ClientId" = c."Id"
    WHERE NOT COALESCE(c."IsArchive", false)
    GROUP BY c."Id", c."CompanyName", c."IsActive", lt."Type", mc."Recourse", fe."FundsEmployed"
$$;

-- VerificationAnalysisReportRepository: EXEC [JALRINEX_SP_GetVerificationAnalysisReport] @DATE — per
-- client with open AR: its gross AR, funds employed and the count of its open invoices not yet verified.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetVerificationAnalysisReport(p_date timestamptz)
RETURNS TABLE("ClientName" text, "Status" text, "LoanType" text, "RecourseNonRecourse" text, "GrossAR" numeric,
              "FundsEmployed" numeric, "InvoiceCount" int)
LANGUAGE sql STABLE AS $$
    SELECT "ClientName", "Status", "LoanType", "RecourseNonRecourse", "GrossAR", "FundsEmployed",
           "InvoiceCount" - "VerifiedInvoices"
    FROM dbo.r18_clientar(p_date)
    WHERE "InvoiceCount" > 0
    ORDER BY 1
$$;

-- WeeklyCreditLineDataReportRepository: EXEC [JALRINEX_SP_GetCreditLineData] — per client, in the workbook's column order
-- (WeeklyCreditLineDataModel): the credit line, the maximum funds employed (eligible collateral x advance rate), funds
-- employed, the ineligible and eligible collateral, the last 7 days' sales and collections, and availability (the
-- lesser of the credit line and the maximum funds employed, less funds employed).
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetCreditLineData()
RETURNS TABLE("ClientName" text, "CreditLineLimit" numeric, "MaximumFundsEmployed" numeric, "FundsEmployed" numeric,
              "InEligibleCollateral" numeric, "EligibleCollateral" numeric, "Sales" numeric, "GrossCollections" numeric,
              "Availability" numeric)
LANGUAGE sql STABLE AS $$
    WITH o AS (SELECT "ClientId", SUM("Balance") AS coll, COALESCE(SUM("Balance") FILTER (WHERE "IsEligible"), 0) AS elig
               FROM dbo.r18_openinvoices(now()) GROUP BY 1),
    wk AS (SELECT t."ClientId", SUM(COALESCE(t."CollateralAmount", 0)) FILTER (WHERE t."TypeId" = 1) AS sales,
                  SUM(COALESCE(t."CollectedAmount", 0)) AS coll
           FROM dbo."Transaction" t
           WHERE COALESCE(t."IsActive", true) AND t."DateReversed" IS NULL
             AND COALESCE(t."DateApproved", t."CreatedOn") >= now() - interval '7 days'
           GROUP BY 1),
    r AS (SELECT c."CompanyName"::text AS name, COALESCE(mc."ClientCreditLimit", 0) AS line, COALESCE(o.elig, 0) AS elig,
                 COALESCE(o.coll, 0) - COALESCE(o.elig, 0) AS inel, COALESCE(fe."FundsEmployed", 0) AS fe,
                 COALESCE(wk.sales, 0) AS sales, COALESCE(wk.coll, 0) AS coll,
                 COALESCE(o.elig, 0) * COALESCE(mc."AdvanceRate", 0) / 100 AS maxfe
          FROM dbo."ClientDetail" c
          LEFT JOIN dbo."MasterClientSetup" mc ON mc."ClientId" = c."Id"
          LEFT JOIN o ON o."ClientId" = c."Id"
          LEFT JOIN wk ON wk."ClientId" = c."Id"
          LEFT JOIN dbo.r18_fundsemployed(now()) fe ON fe."ClientId" = c."Id"
          WHERE NOT COALESCE(c."IsArchive", false))
    SELECT name, line, maxfe, fe, inel, elig, sales, coll, LEAST(line, maxfe) - fe FROM r ORDER BY 1
$$;

-- The borrowing-base (BBC) extract per client for a period [p_from, p_to): AR before and after, the period's
-- purchases, credit memos, collections, charge-backs and write-offs, funds employed by sub-loan type, the
-- aging by due date and by invoice date, ineligibles and availability (helper of the ZALVOLOR reports).
-- The AR columns carry the signs of the workbook's CheckSumAR formula G+H+I-J-L-M+N+O-P+Q-S: net collections
-- are the AR that payments closed (paid and discount; a short-paid invoice its paid amount), charge-backs are
-- negative, short pays are the shortage posted back to collateral (its remainder invoice is a purchase).
CREATE OR REPLACE FUNCTION dbo.r18_zalvolor(p_from timestamptz, p_to timestamptz)
RETURNS TABLE("ClientName" text, "AccountExecutive" text, "Status" text, "ClientNo" text, "Sortfield2" text,
              "LoanType" text, "GrossARBF" numeric, "NetPurchases" numeric, "CreditMemo" text, "NetCollections" numeric,
              "ARBulkNetCollections" numeric, "NonFactored" numeric, "OverPayments" text, "holdAccounts" text,
              "chargeback" numeric, "shortpays" numeric, "Returns" numeric, "WriteOffs" numeric, "GrossARAF" numeric,
              "CheckSumAR" numeric, "totalReserv" numeric, "fundsemployed" numeric, "checksumNFE" numeric,
              "NFEAR" numeric, "NFEBulk" numeric, "NFEInventory" numeric, "NFEEquipment" numeric,
              "NFEParticipants" numeric, "NFEOther" numeric, "NFERealEstate" numeric, "_Current" numeric,
              "Aging30" numeric, "Aging60" numeric, "Aging90" numeric, "Aging120" numeric, "Aging135" numeric,
              "Aging136" numeric, "Discount" numeric, "OnAccCashQueue" numeric, "ChecksumAging" numeric,
              "InvAging30" numeric, "InvAging60" numeric, "InvAging90" numeric, "InvAging120" numeric,
              "InvAging121" numeric, "AdvanceRate" numeric, "InelRec" numeric, "InelAR" numeric, "InelTot" numeric,
              "EligibleAR" numeric, "AvailGross" numeric, "Availability" numeric, "AvailAT90" numeric, "Over90" numeric,
              "blankfield" text, "FeesMTD" numeric, "ClientRisk" numeric, "RecourseNonRecourse" text, "NAICSCode" text)
LANGUAGE sql STABLE AS $$
    WITH bf AS (SELECT "ClientId", SUM("Balance") AS bal FROM dbo.r18_openinvoices(p_from - interval '1 microsecond') GROUP BY 1),
    af AS (SELECT "ClientId", SUM("Balance") AS bal,
                  SUM("Balance") FILTER (WHERE "DueDays" <= 0) AS cur,
                  SUM("Balance") FILTER (WHERE "DueDays" BETWEEN 1 AND 30) AS a30,
                  SUM("Balance") FILTER (WHERE "DueDays" BETWEEN 31 AND 60) AS a60,
                  SUM("Balance") FILTER (WHERE "DueDays" BETWEEN 61 AND 90) AS a90,
                  SUM("Balance") FILTER (WHERE "DueDays" BETWEEN 91 AND 120) AS a120,
                  SUM("Balance") FILTER (WHERE "DueDays" BETWEEN 121 AND 135) AS a135,
                  SUM("Balance") FILTER (WHERE "DueDays" > 135) AS a136,
                  SUM("Balance") FILTER (WHERE "AgeDays" <= 30) AS i30,
                  SUM("Balance") FILTER (WHERE "AgeDays" BETWEEN 31 AND 60) AS i60,
                  SUM("Balance") FILTER (WHERE "AgeDays" BETWEEN 61 AND 90) AS i90,
                  SUM("Balance") FILTER (WHERE "AgeDays" BETWEEN 91 AND 120) AS i120,
                  SUM("Balance") FILTER (WHERE "AgeDays" > 120) AS i121,
                  SUM("Balance") FILTER (WHERE NOT "IsEligible") AS inel,
                  SUM("Balance") FILTER (WHERE "DueDays" > 90 AND "IsEligible") AS elig90,
                  SUM("Balance") FILTER (WHERE "DueDays" > 90) AS over90
           FROM dbo.r18_openinvoices(p_to - interval '1 microsecond') GROUP BY 1),
    inv AS (SELECT a."ClientId",
                   SUM(COALESCE(i."InvoiceAmount", 0)) FILTER (WHERE i."DocumentType" IS DISTINCT FROM 11
                       AND COALESCE(a."ApprovedDate", a."AssignmentDate") >= p_from AND COALESCE(a."ApprovedDate", a."AssignmentDate") < p_to) AS purchases,
                   SUM(COALESCE(i."InvoiceAmount", 0)) FILTER (WHERE i."DocumentType" = 11
                       AND COALESCE(a."ApprovedDate", a."AssignmentDate") >= p_from AND COALESCE(a."ApprovedDate", a."AssignmentDate") < p_to) AS credits,
                   SUM(COALESCE(i."InvoiceAmount", 0) - COALESCE(i."PaidAmount", 0)) FILTER (WHERE COALESCE(i."IsChargeBack", false)
                       AND i."ChargeBackDate" >= p_from AND i."ChargeBackDate" < p_to) AS chargebacks,
                   SUM(COALESCE(i."DiscountAmount", 0)) FILTER (WHERE NOT COALESCE(i."IsPaid", false)) AS discount,
                   SUM(CASE WHEN i."PaymentType" IN (2, 4) THEN COALESCE(i."PaidAmount", 0) ELSE COALESCE(i."InvoiceAmount", 0) END)
                       FILTER (WHERE COALESCE(i."IsPaid", false) AND i."PaidDate" >= p_from AND i."PaidDate" < p_to) AS paid
            FROM dbo."Invoice" i JOIN dbo."Assignment" a ON a."Id" = i."AssignmentId"
            WHERE a."WorkFlowRuleId" = 16 AND COALESCE(i."IsActive", true)
            GROUP BY 1),
    tx AS (SELECT t."ClientId",
                  SUM(COALESCE(t."CollectedAmount", 0)) FILTER (WHERE t."DateApproved" >= p_from AND t."SubLoanTypeId" = 6) AS bulkcollections,
                  SUM(COALESCE(t."CollateralAmount", 0)) FILTER (WHERE t."DateApproved" >= p_from AND t."TypeId" = 17) AS shortpays,
                  SUM(COALESCE(t."WriteOff", 0)) FILTER (WHERE t."DateApproved" >= p_from) AS writeoffs,
                  SUM(COALESCE(t."Fees", 0)) FILTER (WHERE t."DateApproved" >= date_trunc('month', p_to - interval '1 microsecond')) AS feesmtd,
                  SUM(COALESCE(t."TotalReserves", 0)) AS reserves,
                  SUM(COALESCE(t."ClientAdvances", 0) + COALESCE(t."Fees", 0) - COALESCE(t."CollectedAmount", 0)) AS fe,
                  SUM(COALESCE(t."ClientAdvances", 0) + COALESCE(t."Fees", 0) - COALESCE(t."CollectedAmount", 0)) FILTER (WHERE t."SubLoanTypeId" = 1 OR t."SubLoanTypeId" IS NULL) AS fe_ar,
                  SUM(COALESCE(t."ClientAdvances", 0) + COALESCE(t."Fees", 0) - COALESCE(t."CollectedAmount", 0)) FILTER (WHERE t."SubLoanTypeId" = 6) AS fe_bulk,
                  SUM(COALESCE(t."ClientAdvances", 0) + COALESCE(t."Fees", 0) - COALESCE(t."CollectedAmount", 0)) FILTER (WHERE t."SubLoanTypeId" = 2) AS fe_inv,
                  SUM(COALESCE(t."ClientAdvances", 0) + COALESCE(t."Fees", 0) - COALESCE(t."CollectedAmount", 0)) FILTER (WHERE t."SubLoanTypeId" = 3) AS fe_eq,
                  SUM(COALESCE(t."ClientAdvances", 0) + COALESCE(t."Fees", 0) - COALESCE(t."CollectedAmount", 0)) FILTER (WHERE t."ParticipantId" IS NOT NULL) AS fe_part,
                  SUM(COALESCE(t."ClientAdvances", 0) + COALESCE(t."Fees", 0) - COALESCE(t."CollectedAmount", 0)) FILTER (WHERE t."SubLoanTypeId" = 7) AS fe_oth,
                  SUM(COALESCE(t."ClientAdvances", 0) + COALESCE(t."Fees", 0) - COALESCE(t."CollectedAmount", 0)) FILTER (WHERE t."SubLoanTypeId" = 4) AS fe_re
           FROM dbo."Transaction" t
           WHERE COALESCE(t."IsActive", true) AND t."DateReversed" IS NULL AND t."ClientId" IS NOT NULL
             AND COALESCE(t."DateApproved", t."CreatedOn") < p_to
           GROUP BY 1),
    cash AS (SELECT cm."ClientId",
                    SUM(COALESCE(oc."NonFactoredCash", 0)) FILTER (WHERE cm."TransactionDate" >= p_from AND cm."TransactionDate" < p_to) AS nonfactored,
                    SUM(COALESCE(oc."UnAppliedCash", 0)) FILTER (WHERE NOT COALESCE(oc."IsOnAccountApplied", false)) AS queue
             FROM dbo."ClientOnAccountCash" oc JOIN dbo."ClientMaintenance" cm ON cm."Id" = oc."MaintenanceId"
             WHERE COALESCE(oc."IsActive", true)
             GROUP BY 1),
    setaside AS (SELECT "ClientId", SUM(COALESCE("Amount", 0)) AS amt FROM dbo."InEligibleSetAside"
                 WHERE COALESCE("IsActive", true) GROUP BY 1),
    b AS (SELECT c."Id", c."CompanyName"::text AS name, u."Name"::text AS ae,
                 CASE WHEN COALESCE(c."IsActive", true) THEN 'Active' ELSE 'Inactive' END AS status,
                 mc."ClientNo"::text AS clientno, lt."Type"::text AS loantype,
                 CASE WHEN mc."Recourse" = 1 THEN 'Recourse' ELSE 'Non-Recourse' END AS recourse,
                 mc."IndustryNAICSCode"::text AS naics, COALESCE(mc."AdvanceRate", 0) AS rate,
                 COALESCE(bf.bal, 0) AS grossbf, COALESCE(af.bal, 0) AS grossaf, af.cur, af.a30, af.a60, af.a90, af.a120,
                 af.a135, af.a136, af.i30, af.i60, af.i90, af.i120, af.i121, COALESCE(af.inel, 0) AS inelar,
                 COALESCE(af.elig90, 0) AS elig90, COALESCE(af.over90, 0) AS over90,
                 COALESCE(inv.purchases, 0) AS purchases, COALESCE(inv.credits, 0) AS credits,
                 COALESCE(inv.chargebacks, 0) AS chargebacks, COALESCE(inv.discount, 0) AS discount, COALESCE(inv.paid, 0) AS paid,
                 COALESCE(tx.bulkcollections, 0) AS bulkcollections,
                 COALESCE(tx.shortpays, 0) AS shortpays, COALESCE(tx.writeoffs, 0) AS writeoffs,
                 COALESCE(tx.feesmtd, 0) AS feesmtd, COALESCE(tx.reserves, 0) AS reserves, COALESCE(tx.fe, 0) AS fe,
                 COALESCE(tx.fe_ar, 0) AS fe_ar, COALESCE(tx.fe_bulk, 0) AS fe_bulk, COALESCE(tx.fe_inv, 0) AS fe_inv,
                 COALESCE(tx.fe_eq, 0) AS fe_eq, COALESCE(tx.fe_part, 0) AS fe_part, COALESCE(tx.fe_oth, 0) AS fe_oth,
                 COALESCE(tx.fe_re, 0) AS fe_re, COALESCE(cash.nonfactored, 0) AS nonfactored, COALESCE(cash.queue, 0) AS queue,
                 COALESCE(setaside.amt, 0) AS inelrec
          FROM dbo."ClientDetail" c
          LEFT JOIN dbo."MasterClientSetup" mc ON mc."ClientId" = c."Id"
          LEFT JOIN dbo."AccountExecutive" ae ON ae."Id" = mc."AccExecutive"
          LEFT JOIN dbo."User" u ON u."Id" = ae."UserId"
          LEFT JOIN dbo."LoanType" lt ON lt."Id" = mc."MasterLoanType"
          LEFT JOIN bf ON bf."ClientId" = c."Id"
          LEFT JOIN af ON af."ClientId" = c."Id"
          LEFT JOIN inv ON inv."ClientId" = c."Id"
          LEFT JOIN tx ON tx."ClientId" = c."Id"
          LEFT JOIN cash ON cash."ClientId" = c."Id"
          LEFT JOIN setaside ON setaside."ClientId" = c."Id"
          WHERE NOT COALESCE(c."IsArchive", false) AND (bf.bal IS NOT NULL OR af.bal IS NOT NULL OR tx.fe IS NOT NULL))
    SELECT name, ae, status, clientno, clientno, loantype, grossbf, purchases, to_char(credits, 'FM999999999990.00'),
           paid, bulkcollections, nonfactored, '0.00', '', -chargebacks, shortpays, 0::numeric, writeoffs, grossaf,
           grossbf + purchases + credits - paid - nonfactored - chargebacks - shortpays - grossaf,
           reserves, fe, fe - (fe_ar + fe_bulk + fe_inv + fe_eq + fe_oth + fe_re),
           fe_ar, fe_bulk, fe_inv, fe_eq, fe_part, fe_oth, fe_re,
           COALESCE(cur, 0), COALESCE(a30, 0), COALESCE(a60, 0), COALESCE(a90, 0), COALESCE(a120, 0), COALESCE(a135, 0),
           COALESCE(a136, 0), discount, queue,
           grossaf - (COALESCE(cur, 0) + COALESCE(a30, 0) + COALESCE(a60, 0) + COALESCE(a90, 0) + COALESCE(a120, 0) + COALESCE(a135, 0) + COALESCE(a136, 0)),
           COALESCE(i30, 0), COALESCE(i60, 0), COALESCE(i90, 0), COALESCE(i120, 0), COALESCE(i121, 0),
           rate, inelrec, inelar, inelrec + inelar, grossaf - (inelrec + inelar),
           (grossaf - (inelrec + inelar)) * rate / 100, (grossaf - (inelrec + inelar)) * rate / 100 - fe,
           (grossaf - (inelrec + inelar) - elig90) * rate / 100 - fe, over90,
           '', feesmtd, 0::numeric, recourse, naics
    FROM b
    ORDER BY name
$$;

-- ZALVOLORReportRepository: EXEC [JALRINEX_SP_GetZALVOLORReport] @DATE — the extract for the run day.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetZALVOLORReport(p_date timestamptz)
RETURNS TABLE("ClientName" text, "AccountExecutive" text, "Status" text, "ClientNo" text, "Sortfield2" text,
              "LoanType" text, "GrossARBF" numeric, "NetPurchases" numeric, "CreditMemo" text, "NetCollectionsDaily" numeric,
              "ARBulkNetCollectionsDaily" numeric, "NonFactored" numeric, "OverPayments" text, "holdAccounts" text,
              "chargebackDaily" numeric, "shortpays" numeric, "Returns" numeric, "WriteOffs" numeric, "GrossARAF" numeric,
              "CheckSumAR" numeric, "totalReserv" numeric, "fundsemployed" numeric, "checksumNFE" numeric,
              "NFEAR" numeric, "NFEBulk" numeric, "NFEInventory" numeric, "NFEEquipment" numeric,
              "NFEParticipants" numeric, "NFEOther" numeric, "NFERealEstate" numeric, "_Current" numeric,
              "Aging30" numeric, "Aging60" numeric, "Aging90" numeric, "Aging120" numeric, "Aging135" numeric,
              "Aging136" numeric, "Discount" numeric, "OnAccCashQueue" numeric, "ChecksumAging" numeric,
              "InvAging30" numeric, "InvAging60" numeric, "InvAging90" numeric, "InvAging120" numeric,
              "InvAging121" numeric, "AdvanceRate" numeric, "InelRec" numeric, "InelAR" numeric, "InelTot" numeric,
              "EligibleAR" numeric, "AvailGross" numeric, "Availability" numeric, "AvailAT90" numeric, "Over90" numeric,
              "blankfield" text, "FeesMTD" numeric, "ClientRisk" numeric, "RecourseNonRecourse" text, "NAICSCode" text)
LANGUAGE sql STABLE AS $$
    SELECT * FROM dbo.r18_zalvolor(p_date::date::timestamptz, (p_date::date + 1)::timestamptz)
$$;

-- ZALVOLORMonthlyReportRepository: EXEC [JALRINEX_SP_GetZALVOLORReportMonthly] @DATE — the extract for the month
-- before the run date (without the invoice-date aging and the NAICS code).
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetZALVOLORReportMonthly(p_date timestamptz)
RETURNS TABLE("ClientName" text, "AccountExecutive" text, "Status" text, "ClientNo" text, "Sortfield2" text,
              "LoanType" text, "GrossARBF" numeric, "NetPurchases" numeric, "CreditMemo" text, "NetCollectionsMonthly" numeric,
              "ARBulkNetCollectionsMonthly" numeric, "NonFactored" numeric, "OverPayments" text, "holdAccounts" text,
              "chargebackMonthly" numeric, "shortpays" numeric, "Returns" numeric, "WriteOffs" numeric, "GrossARAF" numeric,
              "CheckSumAR" numeric, "totalReserv" numeric, "fundsemployed" numeric, "checksumNFE" numeric,
              "NFEAR" numeric, "NFEBulk" numeric, "NFEInventory" numeric, "NFEEquipment" numeric,
              "NFEParticipants" numeric, "NFEOther" numeric, "NFERealEstate" numeric, "_Current" numeric,
              "Aging30" numeric, "Aging60" numeric, "Aging90" numeric, "Aging120" numeric, "Aging135" numeric,
              "Aging136" numeric, "Discount" numeric, "OnAccCashQueue" numeric, "ChecksumAging" numeric,
              "AdvanceRate" numeric, "InelRec" numeric, "InelAR" numeric, "InelTot" numeric,
              "EligibleAR" numeric, "AvailGross" numeric, "Availability" numeric, "AvailAT90" numeric, "Over90" numeric,
              "blankfield" text, "FeesMTD" numeric, "ClientRisk" numeric, "RecourseNonRecourse" text)
LANGUAGE sql STABLE AS $$
    SELECT z."ClientName", z."AccountExecutive", z."Status", z."ClientNo", z."Sortfield2", z."LoanType", z."GrossARBF",
           z."NetPurchases", z."CreditMemo", z."NetCollections", z."ARBulkNetCollections", z."NonFactored",
           z."OverPayments", z."holdAccounts", z."chargeback", z."shortpays", z."Returns", z."WriteOffs", z."GrossARAF",
           z."CheckSumAR", z."totalReserv", z."fundsemployed", z."checksumNFE", z."NFEAR", z."NFEBulk", z."NFEInventory",
           z."NFEEquipment", z."NFEParticipants", z."NFEOther", z."NFERealEstate", z."_Current", z."Aging30", z."Aging60",
           z."Aging90", z."Aging120", z."Aging135", z."Aging136", z."Discount", z."OnAccCashQueue", z."ChecksumAging",
           z."AdvanceRate", z."InelRec", z."InelAR", z."InelTot", z."EligibleAR", z."AvailGross", z."Availability",
           z."AvailAT90", z."Over90", z."blankfield", z."FeesMTD", z."ClientRisk", z."RecourseNonRecourse"
    FROM dbo.r18_zalvolor((date_trunc('month', p_date::date) - interval '1 month')::timestamptz,
                          date_trunc('month', p_date::date)::timestamptz) z
$$;

-- ZALVOLORDebtorReportRepository: EXEC [JALRINEX_SP_GetZALVOLORDebtorARBalanceReport] — the 100 customers with
-- the largest open AR, one row per client they owe: the customer's limits, its total AR, the client's part and
-- that part aged by due date; credits are the open credit memos.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetZALVOLORDebtorARBalanceReport()
RETURNS TABLE("MasterCustomerName" text, "ClientName" text, "RefactoredLimit" numeric, "CreditInsuranceLimit" numeric,
              "InternalCreditLimit" numeric, "TotalAR" numeric, "ClientTotalAR" numeric, "Current" numeric,
              "Days1_30" numeric, "Days31_60" numeric, "Days61_90" numeric, "Days91_120" numeric, "DaysAbove120" numeric,
              "Credits" numeric)
LANGUAGE sql STABLE AS $$
    WITH o AS (SELECT * FROM dbo.r18_openinvoices(now())),
    top100 AS (SELECT "CustomerId", SUM("Balance") AS total FROM o GROUP BY 1 ORDER BY 2 DESC LIMIT 100)
    SELECT cu."CustomerName"::text, c."CompanyName"::text, cci."RefactorClientLimit", cci."CreditInsuranceLimit",
           cci."InternalCreditLimit", t.total, SUM(o."Balance"),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DueDays" <= 0), 0),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DueDays" BETWEEN 1 AND 30), 0),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DueDays" BETWEEN 31 AND 60), 0),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DueDays" BETWEEN 61 AND 90), 0),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DueDays" BETWEEN 91 AND 120), 0),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DueDays" > 120), 0),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DocumentType" = 11), 0)
    FROM top100 t
    JOIN o ON o."CustomerId" = t."CustomerId"
    JOIN dbo."CustomerDetail" cu ON cu."Id" = t."CustomerId"
    JOIN dbo."ClientDetail" c ON c."Id" = o."ClientId"
    LEFT JOIN dbo."CustomerCreditInsurance" cci ON cci."CustomerId" = t."CustomerId"
    GROUP BY cu."CustomerName", c."CompanyName", cci."RefactorClientLimit", cci."CreditInsuranceLimit",
             cci."InternalCreditLimit", t.total
    ORDER BY t.total DESC, 1, 2
$$;

