-- Customer (debtor) setup: the procedures its jobs call, as PostgreSQL functions, and the
-- seed rows they read. Written from the callers (the repositories' EXEC text), the result classes and the tables.
-- Shared rules used below (the same as the report batches, 180_report_batches.sql):
--   * an invoice is on the books when its assignment is approved (WorkFlowRule 16 AssignmentApproved), active,
--     and the invoice is active and not paid; its open balance is InvoiceAmount - PaidAmount, a credit memo
--     (DocumentType 11, AssignmentDocType.C) counts against the balance;
--   * aging buckets count the days past the due date (the invoice date when there is none): Current = not yet
--     due, then 1-30, 31-60, 61-90, 91-120, above 120;
--   * a customer's credit data is its latest CustomerCreditInsurance row, a link's its latest
--     CustomerClientCreditInsurance row; a client's name is ClientDetail.CompanyName, its number
--     MasterClientSetup.ClientNo.

-- Open invoices with their client, balance and bucket (helper of the functions below).
-- Kept apart from r_inv (170) and r18_openinvoices (180): today only, every paid invoice closed, charge-backs open, credit memos negative.
CREATE OR REPLACE FUNCTION dbo.jalrinex_customeropeninvoices()
RETURNS TABLE("InvoiceId" int, "ClientId" int, "CustomerId" int, "AssignmentId" int, "Balance" numeric,
              "DueDays" int, "IsCredit" bool)
LANGUAGE sql STABLE AS $$
    SELECT i."Id", a."ClientId", i."CustomerId", a."Id",
           CASE WHEN i."DocumentType" = 11 THEN -ABS(COALESCE(i."InvoiceAmount", 0) - COALESCE(i."PaidAmount", 0))
                ELSE COALESCE(i."InvoiceAmount", 0) - COALESCE(i."PaidAmount", 0) END,
           (current_date - COALESCE(i."InvoiceDueDate", i."InvoiceDate", a."AssignmentDate")::date),
           (i."DocumentType" = 11 OR COALESCE(i."InvoiceAmount", 0) - COALESCE(i."PaidAmount", 0) < 0)
    FROM dbo."Invoice" i
    JOIN dbo."Assignment" a ON a."Id" = i."AssignmentId"
    WHERE a."WorkFlowRuleId" = 16 AND a."IsActive" AND i."IsActive" AND NOT i."IsPaid"
$$;

-- Open AR of each customer (optionally within one client) in the aging buckets.
-- Buckets not through dbo.r_b (170): an invoice with no date stays out of every bucket here, r_b puts it above 120.
CREATE OR REPLACE FUNCTION dbo.jalrinex_customeraging()
RETURNS TABLE("ClientId" int, "CustomerId" int, "Total" numeric, "Current" numeric, "Days_1_30" numeric,
              "Days_31_60" numeric, "Days_61_90" numeric, "Days_91_120" numeric, "Days_above120" numeric,
              "Credits" numeric)
LANGUAGE sql STABLE AS $$
    SELECT o."ClientId", o."CustomerId", SUM(o."Balance"),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DueDays" <= 0), 0),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DueDays" BETWEEN 1 AND 30), 0),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DueDays" BETWEEN 31 AND 60), 0),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DueDays" BETWEEN 61 AND 90), 0),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DueDays" BETWEEN 91 AND 120), 0),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."DueDays" > 120), 0),
           COALESCE(SUM(o."Balance") FILTER (WHERE o."IsCredit"), 0)
    FROM dbo.jalrinex_customeropeninvoices() o
    GROUP BY o."ClientId", o."CustomerId"
$$;

-- MasterCustomerListDetailRepository.GetMasterCustomerFilteredList:
-- "JALRINEX_SP_GetMasterCustomerList @IsDba,@CustomerId,@Phone,@CSZ,@CustomerNo,@RefactorNumber,@StreetAddress".
-- Active customers; IsDba true gives the DBA (trade-name) rows only, false every customer (a DBA row carries
-- the ReferenceId of its master, which the export shows in its place). The text filters are '' when unused:
-- Phone (digits and '.') is looked for in the phone's digits, CSZ in city, state or zip, CustomerNo is a
-- prefix, RefactorNumber the refactored customer number, StreetAddress is looked for in either address line.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getmastercustomerlist(p_isdba boolean, p_customerid integer, p_phone text,
    p_csz text, p_customerno text, p_refactornumber text, p_streetaddress text)
RETURNS TABLE("Id" int, "ReferenceId" int, "IsDBA" bool, "IsClient" bool, "MasterCustomerName" text,
              "CustomerNumber" text, "RefactorNumber" text, "RefactoredLimit" numeric, "CreditInsuranceLimit" numeric,
              "InternalCreditLimit" numeric, "Total" numeric, "Current" numeric, "Days_1_30" numeric,
              "Days_31_60" numeric, "Days_61_90" numeric, "Days_91_120" numeric, "Days_above120" numeric,
              "Credits" numeric, "Phone" text, "City" text, "State" text, "Country" text, "Zip" text,
              "Address1" text, "Address2" text, "SuiteNo" text, "RefId" int)
LANGUAGE sql STABLE AS $$
    SELECT c."Id", c."ReferenceId", c."IsDBA", COALESCE(c."IsClient", false), c."CustomerName"::text,
           c."CustomerNo"::text, CASE WHEN ci."Refactored" THEN ci."RefactoredCustomerNo"::text END,
           COALESCE(ci."ApprovedLimit", 0), COALESCE(ci."CreditInsuranceLimit", 0), COALESCE(ci."InternalCreditLimit", 0),
           COALESCE(ag."Total", 0), COALESCE(ag."Current", 0), COALESCE(ag."Days_1_30", 0), COALESCE(ag."Days_31_60", 0),
           COALESCE(ag."Days_61_90", 0), COALESCE(ag."Days_91_120", 0), COALESCE(ag."Days_above120", 0),
           COALESCE(ag."Credits", 0), c."Phone"::text, c."City"::text, c."State"::text, c."Country"::text, c."Zip"::text,
           c."Address1"::text, c."Address2"::text, c."SuiteNo"::text, COALESCE(c."ReferenceId", c."Id")
    FROM dbo."CustomerDetail" c
    LEFT JOIN LATERAL (SELECT * FROM dbo."CustomerCreditInsurance" x WHERE x."CustomerId" = c."Id"
                       ORDER BY x."Id" DESC LIMIT 1) ci ON true
    LEFT JOIN (SELECT a."CustomerId", SUM(a."Total") "Total", SUM(a."Current") "Current",
                      SUM(a."Days_1_30") "Days_1_30", SUM(a."Days_31_60") "Days_31_60", SUM(a."Days_61_90") "Days_61_90",
                      SUM(a."Days_91_120") "Days_91_120", SUM(a."Days_above120") "Days_above120", SUM(a."Credits") "Credits"
               FROM dbo.jalrinex_customeraging() a GROUP BY a."CustomerId") ag ON ag."CustomerId" = c."Id"
    WHERE c."IsActive"
      AND (NOT p_isdba OR c."IsDBA")
      AND (p_customerid IS NULL OR c."Id" = p_customerid)
      AND (COALESCE(p_phone, '') = '' OR regexp_replace(COALESCE(c."Phone", ''), '[^0-9.]', '', 'g') LIKE '%' || p_phone || '%')
      AND (COALESCE(p_csz, '') = '' OR c."City" ILIKE '%' || p_csz || '%' OR c."State" ILIKE '%' || p_csz || '%'
           OR c."Zip" ILIKE '%' || p_csz || '%')
      AND (COALESCE(p_customerno, '') = '' OR c."CustomerNo" ILIKE p_customerno || '%')
      AND (COALESCE(p_refactornumber, '') = '' OR ci."RefactoredCustomerNo" = p_refactornumber::citext)
      AND (COALESCE(p_streetaddress, '') = '' OR c."Address1" ILIKE '%' || p_streetaddress || '%'
           OR c."Address2" ILIKE '%' || p_streetaddress || '%')
    ORDER BY c."CustomerName", c."Id"
$$;

-- MasterCustomerListDetailRepository.GetMasterCustomerExportList: the same rows for the PDF export, the amounts
-- as text (1,234.50).
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getmastercustomerexport(p_isdba boolean, p_customerid integer, p_phone text,
    p_csz text, p_customerno text, p_refactornumber text, p_streetaddress text)
RETURNS TABLE("Id" int, "ReferenceId" int, "IsDBA" bool, "MasterCustomerName" text, "CustomerNumber" text,
              "RefactorNumber" text, "RefactoredLimit" text, "CreditInsuranceLimit" text, "InternalCreditLimit" text,
              "Total" text, "Current" text, "Days_1_30" text, "Days_31_60" text, "Days_61_90" text,
              "Days_91_120" text, "Days_above120" text, "Credits" text, "Phone" text, "City" text, "State" text,
              "Country" text, "Zip" text, "Address1" text, "Address2" text, "SuiteNo" text)
LANGUAGE sql STABLE AS $$
    SELECT l."Id", l."ReferenceId", l."IsDBA", l."MasterCustomerName", l."CustomerNumber", l."RefactorNumber",
           to_char(l."RefactoredLimit", 'FM999,999,999,990.00'), to_char(l."CreditInsuranceLimit", 'FM999,999,999,990.00'),
           to_char(l."InternalCreditLimit", 'FM999,999,999,990.00'), to_char(l."Total", 'FM999,999,999,990.00'),
           to_char(l."Current", 'FM999,999,999,990.00'), to_char(l."Days_1_30", 'FM999,999,999,990.00'),
           to_char(l."Days_31_60", 'FM999,999,999,990.00'), to_char(l."Days_61_90", 'FM999,999,999,990.00'),
           to_char(l."Days_91_120", 'FM999,999,999,990.00'), to_char(l."Days_above120", 'FM999,999,999,990.00'),
           to_char(l."Credits", 'FM999,999,999,990.00'), l."Phone", l."City", l."State", l."Country", l."Zip",
           l."Address1", l."Address2", l."SuiteNo"
    FROM dbo.jalrinex_sp_getmastercustomerlist(p_isdba, p_customerid, p_phone, p_csz, p_customerno,
                                               p_refactornumber, p_streetaddress) l
$$;

-- MasterCustomerBalancesRepository.GetCustomerBalancesList: "EXEC JALRINEX_SP_GetCustomerBalances @CustomerId".
-- One row per active client link of the customer: the link's credit line (RefactorClientLimit, what the bulk
-- credit-status update writes) and line type (CreditCodeId), and the open AR of that client's invoices.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getcustomerbalances(p_customerid integer)
RETURNS TABLE("CustomerClientCreditInsuranceId" int, "CustomerId" int, "ClientId" int, "CustomerClientId" int,
              "ClientName" text, "Total" numeric, "CurrentAmount" numeric, "FirstThirty" numeric,
              "ThirtyOneToSixty" numeric, "SixtyOneToNinty" numeric, "NintyOneToOneTwenty" numeric,
              "OneTwentyOnePlus" numeric, "CreditLine" numeric, "LineType" text, "LineTypeId" int, "ModifiedBy" int)
LANGUAGE sql STABLE AS $$
    SELECT cc."Id", r."CustomerId", r."ClientId", r."Id", cl."CompanyName"::text,
           COALESCE(ag."Total", 0), COALESCE(ag."Current", 0), COALESCE(ag."Days_1_30", 0), COALESCE(ag."Days_31_60", 0),
           COALESCE(ag."Days_61_90", 0), COALESCE(ag."Days_91_120", 0), COALESCE(ag."Days_above120", 0),
           COALESCE(cc."RefactorClientLimit", 0), cd."CreditCodeName"::text, cc."CreditCodeId",
           COALESCE(cc."ModifiedBy", cc."CreatedBy", 0)
    FROM dbo."CustomerClientRelationship" r
    LEFT JOIN dbo."ClientDetail" cl ON cl."Id" = r."ClientId"
    LEFT JOIN LATERAL (SELECT * FROM dbo."CustomerClientCreditInsurance" x WHERE x."CustomerClientId" = r."Id"
                       ORDER BY x."Id" DESC LIMIT 1) cc ON true
    LEFT JOIN dbo."CreditCode" cd ON cd."Id" = cc."CreditCodeId"
    LEFT JOIN dbo.jalrinex_customeraging() ag ON ag."ClientId" = r."ClientId" AND ag."CustomerId" = r."CustomerId"
    WHERE r."CustomerId" = p_customerid AND r."IsActive"
    ORDER BY cl."CompanyName", r."Id"
$$;

-- MasterCustomerBalancesRepository.GetBalanceInvoiceDetail:
-- "EXEC JALRINEX_SP_GetBalanceInvoiceDetail @ClientId, @CustomerId": the open invoices behind one balance row,
-- each with its balance in its bucket; ReasonCode is the invoice's ineligible code.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getbalanceinvoicedetail(p_clientid integer, p_customerid integer)
RETURNS TABLE("Id" int, "CustomerId" int, "clientId" int, "AssignmentId" int, "DocumentType" int, "InvoiceNo" text,
              "InvoiceDate" timestamptz, "InvoiceDueDate" timestamptz, "InvoiceAmount" numeric, "ReasonCode" text,
              "Current_" numeric, "Days_1_30" numeric, "Days_31_60" numeric, "Days_61_90" numeric,
              "Days_91_120" numeric, "Days_above120" numeric, "Subtotal" numeric, "GrossAmount" numeric,
              "PaidDate" timestamptz)
LANGUAGE sql STABLE AS $$
    SELECT i."Id", i."CustomerId", o."ClientId", o."AssignmentId", i."DocumentType", i."InvoiceNo"::text,
           i."InvoiceDate", i."InvoiceDueDate", i."InvoiceAmount", ic."IneligibleCodeName"::text,
           CASE WHEN o."DueDays" <= 0 THEN o."Balance" ELSE 0 END,
           CASE WHEN o."DueDays" BETWEEN 1 AND 30 THEN o."Balance" ELSE 0 END,
           CASE WHEN o."DueDays" BETWEEN 31 AND 60 THEN o."Balance" ELSE 0 END,
           CASE WHEN o."DueDays" BETWEEN 61 AND 90 THEN o."Balance" ELSE 0 END,
           CASE WHEN o."DueDays" BETWEEN 91 AND 120 THEN o."Balance" ELSE 0 END,
           CASE WHEN o."DueDays" > 120 THEN o."Balance" ELSE 0 END,
           o."Balance", COALESCE(i."GrossAmount", 0), i."PaidDate"
    FROM dbo.jalrinex_customeropeninvoices() o
    JOIN dbo."Invoice" i ON i."Id" = o."InvoiceId"
    LEFT JOIN dbo."IneligibleCode" ic ON ic."Id" = i."InEligibleId"
    WHERE o."ClientId" = p_clientid AND o."CustomerId" = p_customerid
    ORDER BY i."InvoiceDate", i."Id"
$$;

-- CustomerClientListRepository.GetCustomerClientFilteredList: "JALRINEX_SP_GetCustomerClientList" (a dummy p0,
-- no arguments; the caller filters in memory). One row per active link of an active customer: the customer's
-- credit data, the link's credit line (RefactorClientLimit) and approved orders (SOA), the open AR of that
-- client's invoices, and the client risk (the AR above the credit line). A customer without a number has '', which
-- the caller's CustomerNo filter can read.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getcustomerclientlist()
RETURNS TABLE("Id" int, "CustomerId" int, "ClientId" int, "ClientName" text, "CustomerName" text, "CustomerDBA" text,
              "CustomerNo" text, "Refactored" bool, "RefactoredTxt" text, "RefractorDebtor" text, "RefactorNumber" text,
              "CreditInsured" bool, "CreditInsuredTxt" text, "TotalAR" numeric, "Current" numeric, "Days_1_30" numeric,
              "Days_31_60" numeric, "Days_61_90" numeric, "Days_91_120" numeric, "Days_above120" numeric,
              "InternalCreditLimit" numeric, "CreditInsuranceLimit" numeric, "CreditLine" numeric, "SOA" numeric,
              "Credits" numeric, "ClientRisk" numeric, "RefId" int, "IsClient" bool)
LANGUAGE sql STABLE AS $$
    SELECT r."Id", r."CustomerId", r."ClientId", cl."CompanyName"::text, c."CustomerName"::text, b."CustomerDBA"::text,
           COALESCE(c."CustomerNo", '')::text, ci."Refactored", CASE WHEN ci."Refactored" THEN 'Yes' ELSE 'No' END,
           CASE WHEN ci."Refactored" THEN ci."RefactoredCustomerNo"::text END,
           CASE WHEN ci."Refactored" THEN ci."RefactoredCustomerNo"::text END,
           ci."CreditInsured", CASE WHEN ci."CreditInsured" THEN 'Yes' ELSE 'No' END,
           COALESCE(ag."Total", 0), COALESCE(ag."Current", 0), COALESCE(ag."Days_1_30", 0), COALESCE(ag."Days_31_60", 0),
           COALESCE(ag."Days_61_90", 0), COALESCE(ag."Days_91_120", 0), COALESCE(ag."Days_above120", 0),
           COALESCE(ci."InternalCreditLimit", 0), COALESCE(ci."CreditInsuranceLimit", 0),
           COALESCE(cc."RefactorClientLimit", 0), COALESCE(cc."ApprovedOrders", 0), COALESCE(ag."Credits", 0),
           GREATEST(COALESCE(ag."Total", 0) - COALESCE(cc."RefactorClientLimit", 0), 0),
           COALESCE(c."ReferenceId", c."Id"), c."IsClient"
    FROM dbo."CustomerClientRelationship" r
    JOIN dbo."CustomerDetail" c ON c."Id" = r."CustomerId" AND c."IsActive"
    LEFT JOIN dbo."ClientDetail" cl ON cl."Id" = r."ClientId"
    LEFT JOIN LATERAL (SELECT * FROM dbo."CustomerBillingInfo" x WHERE x."CustomerClientId" = r."Id"
                       ORDER BY x."Id" DESC LIMIT 1) b ON true
    LEFT JOIN LATERAL (SELECT * FROM dbo."CustomerCreditInsurance" x WHERE x."CustomerId" = c."Id"
                       ORDER BY x."Id" DESC LIMIT 1) ci ON true
    LEFT JOIN LATERAL (SELECT * FROM dbo."CustomerClientCreditInsurance" x WHERE x."CustomerClientId" = r."Id"
                       ORDER BY x."Id" DESC LIMIT 1) cc ON true
    LEFT JOIN dbo.jalrinex_customeraging() ag ON ag."ClientId" = r."ClientId" AND ag."CustomerId" = r."CustomerId"
    WHERE r."IsActive"
    ORDER BY c."CustomerName", cl."CompanyName", r."Id"
$$;

-- CustomerClientListRepository.GetCustomerClientInfoforOrderSubmission and CustomerDetailRepository.GetCustomerInfo:
-- "EXEC JALRINEX_SP_GetCustomerClientDetails @ClientId, @CustomerId": one row for an active customer (none for an
-- unknown one) with its figures within the client: whether an active link exists, the link's credit line,
-- the open AR, the count and amount (SOA) of the client's open orders for the customer, the surcharge flags.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getcustomerclientdetails(p_clientid integer, p_customerid integer)
RETURNS TABLE("CustomerId" int, "ClientNo" text, "IsRelationship" bool, "CustomerName" text, "CustomerNo" text,
              "RefactorCustomerNo" text, "RefactorClientLimit" numeric, "TotalOpenAR" numeric,
              "TotalOutstandingOrders" int, "IsSurcharge" bool, "IsSurchargeAgreement" bool, "Address" text,
              "SOA" numeric)
LANGUAGE sql STABLE AS $$
    SELECT c."Id", (SELECT s."ClientNo"::text FROM dbo."MasterClientSetup" s WHERE s."ClientId" = p_clientid
                    ORDER BY s."Id" DESC LIMIT 1),
           r."Id" IS NOT NULL, c."CustomerName"::text, c."CustomerNo"::text,
           CASE WHEN ci."Refactored" THEN ci."RefactoredCustomerNo"::text END,
           cc."RefactorClientLimit", COALESCE(ag."Total", 0), COALESCE(od."Count", 0)::int,
           COALESCE(ci."Surcharge", false), COALESCE(cc."SurchargeAgreement", false),
           concat_ws(', ', NULLIF(trim(concat_ws(' ', c."Address1", c."Address2", c."SuiteNo")), ''), c."City",
                     NULLIF(trim(concat_ws(' ', c."State", c."Zip")), '')),
           COALESCE(od."Amount", 0)
    FROM dbo."CustomerDetail" c
    LEFT JOIN LATERAL (SELECT * FROM dbo."CustomerClientRelationship" x
                       WHERE x."CustomerId" = c."Id" AND x."ClientId" = p_clientid AND x."IsActive"
                       ORDER BY x."Id" DESC LIMIT 1) r ON true
    LEFT JOIN LATERAL (SELECT * FROM dbo."CustomerCreditInsurance" x WHERE x."CustomerId" = c."Id"
                       ORDER BY x."Id" DESC LIMIT 1) ci ON true
    LEFT JOIN LATERAL (SELECT * FROM dbo."CustomerClientCreditInsurance" x WHERE x."CustomerClientId" = r."Id"
                       ORDER BY x."Id" DESC LIMIT 1) cc ON true
    LEFT JOIN dbo.jalrinex_customeraging() ag ON ag."ClientId" = p_clientid AND ag."CustomerId" = c."Id"
    LEFT JOIN LATERAL (SELECT COUNT(*) "Count", SUM(COALESCE(x."ApprovedAmount", x."OrderAmount", 0)) "Amount"
                       FROM dbo."Order" x
                       WHERE x."CustomerId" = c."Id" AND x."ClientId" = p_clientid AND x."IsActive" AND NOT x."IsArchive"
                         AND (x."CancelDate" IS NULL OR x."CancelDate" >= now())) od ON true
    WHERE c."Id" = p_customerid AND c."IsActive"
$$;

-- Seed: the customer maintenance action the maintenance screen offers (CustomerMaintenanceRepository.GetTypeLookup;
-- Save always merges two customers).
INSERT INTO dbo."CustomerMaintenanceType" ("Id", "MaintenanceType", "IsActive") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Customer Merge', true)
ON CONFLICT ("Id") DO NOTHING;
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."CustomerMaintenanceType"', 'Id'),
                           (SELECT max("Id") FROM dbo."CustomerMaintenanceType")); END $$;
