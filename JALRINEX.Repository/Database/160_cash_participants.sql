-- Cash, chargeback and participant procedures, as PostgreSQL functions in schema dbo.
-- Parameters in the order the code passes them; the result columns are those the result classes read.

-- Participant sub-loan balances shared by the participant procedures below: every active participant
-- transaction (Transaction.ParticipantId set) adds ClientAdvances + Fees + WriteOff - CollectedAmount to the
-- participant's loan, the same balance ParticipantRepository.GetParticipantLoanBalances computes. A
-- transaction counts from its approval date (its creation date when unset).

-- JALRINEX_Sp_InsertParticipantEstimatedFee(Date): recomputes the participant estimated fees of that day
-- (ParticipantEstimatedFeeRepository.UpdateParticipantEstimatedFee, after every participant cash, loan
-- adjustment and second funding approval). One row per participant sub-loan that has transactions up to the
-- day: the month-to-date advances, collections and adjustments, the funds employed at the end of the day and
-- the interest accrued since the first of the month, each day's positive balance at the sub-loan's interest
-- rate over its interest basis (InterestCalcDays 365, else 360). The day's earlier rows are replaced.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_insertparticipantestimatedfee(p_date timestamp)
RETURNS integer
LANGUAGE plpgsql AS $$
DECLARE
    v_day date := COALESCE(p_date, localtimestamp)::date;
    v_first date := date_trunc('month', COALESCE(p_date, localtimestamp))::date;
    v_count integer;
BEGIN
    DELETE FROM dbo."ParticipantEstimatedFee" WHERE "EstimatedFeeDate"::date = v_day;

    WITH tx AS (
        SELECT t."ParticipantId", t."ClientId", t."SubLoanSetupId",
               COALESCE(t."DateApproved", t."CreatedOn")::date AS "Day",
               COALESCE(t."ClientAdvances", 0) AS "Advances",
               COALESCE(t."CollectedAmount", 0) AS "Collections",
               COALESCE(t."Fees", 0) AS "Adjustments",
               COALESCE(t."ClientAdvances", 0) + COALESCE(t."Fees", 0) + COALESCE(t."WriteOff", 0) - COALESCE(t."CollectedAmount", 0) AS "Amount"
        FROM dbo."Transaction" t
        WHERE t."IsActive" AND NOT t."IsArchive" AND t."ParticipantId" > 0
          AND COALESCE(t."DateApproved", t."CreatedOn")::date <= v_day
    ), loans AS (
        SELECT tx."ParticipantId", tx."ClientId", tx."SubLoanSetupId",
               s."ParticipantLoanTypeId", s."ParticipantLoanNo",
               COALESCE(s."InterestRate", 0) AS "Rate",
               CASE WHEN s."InterestCalcDays" = 365 THEN 365 ELSE 360 END AS "Basis",
               SUM(tx."Advances") FILTER (WHERE tx."Day" >= v_first) AS "Advances",
               SUM(tx."Collections") FILTER (WHERE tx."Day" >= v_first) AS "Collections",
               SUM(tx."Adjustments") FILTER (WHERE tx."Day" >= v_first) AS "Adjustments",
               SUM(tx."Amount") AS "FundsEmployed"
        FROM tx
        LEFT JOIN dbo."SubLoanSetup" s ON s."Id" = tx."SubLoanSetupId"
        GROUP BY tx."ParticipantId", tx."ClientId", tx."SubLoanSetupId", s."ParticipantLoanTypeId", s."ParticipantLoanNo", s."InterestRate", s."InterestCalcDays"
    ), interest AS (
        SELECT l."ParticipantId", l."ClientId", l."SubLoanSetupId",
               ROUND(SUM(GREATEST(b."Balance", 0) * l."Rate" / 100 / l."Basis"), 2) AS "InterestAmount"
        FROM loans l
        CROSS JOIN LATERAL generate_series(v_first, v_day, interval '1 day') AS d("Day")
        CROSS JOIN LATERAL (
            SELECT COALESCE(SUM(tx."Amount"), 0) AS "Balance"
            FROM tx
            WHERE tx."ParticipantId" = l."ParticipantId" AND tx."ClientId" IS NOT DISTINCT FROM l."ClientId"
              AND tx."SubLoanSetupId" IS NOT DISTINCT FROM l."SubLoanSetupId" AND tx."Day" <= d."Day"::date
        ) b
        GROUP BY l."ParticipantId", l."ClientId", l."SubLoanSetupId"
    )
    INSERT INTO dbo."ParticipantEstimatedFee" ("ParticipantId", "ClientId", "ParticipantLoanTypeId", "ParticipantLoanNo",
                "EstimatedFeeDate", "Advances", "Collections", "Adjustments", "FundsEmployed", "InterestAmount", "EstimatedFee")
    SELECT l."ParticipantId", l."ClientId", l."ParticipantLoanTypeId", l."ParticipantLoanNo", v_day::timestamptz,
           COALESCE(l."Advances", 0), COALESCE(l."Collections", 0), COALESCE(l."Adjustments", 0), l."FundsEmployed",
           COALESCE(i."InterestAmount", 0), COALESCE(i."InterestAmount", 0)
    FROM loans l
    LEFT JOIN interest i ON i."ParticipantId" = l."ParticipantId" AND i."ClientId" IS NOT DISTINCT FROM l."ClientId"
                        AND i."SubLoanSetupId" IS NOT DISTINCT FROM l."SubLoanSetupId";
    GET DIAGNOSTICS v_count = ROW_COUNT;
    RETURN v_count;
END $$;

-- Funds employed and latest estimated fee of each active participant sub-loan (helper of the two status
-- procedures): the participant's active sub-loans at active, unarchived clients.
-- Not dbo.jalrinex_fn_subloanbalance (120): that one sums the client rows, this the participant's.
CREATE OR REPLACE FUNCTION dbo.jalrinex_participantloanstatus(p_participantid integer)
RETURNS TABLE("ParticipantId" integer, "ClientId" integer, "CompanyName" text, "LoanTypeId" integer, "FundsEmployed" numeric, "EstimatedFees" numeric)
LANGUAGE sql STABLE AS $$
    SELECT s."ParticipantId", c."Id", c."CompanyName"::text, s."ParticipantLoanTypeId",
           COALESCE((SELECT SUM(COALESCE(t."ClientAdvances", 0) + COALESCE(t."Fees", 0) + COALESCE(t."WriteOff", 0) - COALESCE(t."CollectedAmount", 0))
                     FROM dbo."Transaction" t
                     WHERE t."IsActive" AND NOT t."IsArchive" AND t."ParticipantId" = s."ParticipantId" AND t."SubLoanSetupId" = s."Id"), 0),
           COALESCE((SELECT f."EstimatedFee"
                     FROM dbo."ParticipantEstimatedFee" f
                     WHERE f."ParticipantId" = s."ParticipantId" AND f."ClientId" = s."ClientId"
                       AND f."ParticipantLoanNo" IS NOT DISTINCT FROM s."ParticipantLoanNo"
                     ORDER BY f."EstimatedFeeDate" DESC, f."Id" DESC LIMIT 1), 0)
    FROM dbo."SubLoanSetup" s
    JOIN dbo."ClientDetail" c ON c."Id" = s."ClientId" AND c."IsActive" AND NOT c."IsArchive"
    WHERE s."ParticipantId" = p_participantid AND s."IsActive"
$$;

-- JALRINEX_SP_GetParticipantStatus(ParticipantId): one row per client the participant takes part in.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getparticipantstatus(p_participantid integer)
RETURNS TABLE("FundsEmployed" numeric, "EstimatedFees" numeric, "ClientId" integer, "CompanyName" text, "ParticipantId" integer)
LANGUAGE sql STABLE AS $$
    SELECT SUM(l."FundsEmployed"), SUM(l."EstimatedFees"), l."ClientId", l."CompanyName", l."ParticipantId"
    FROM dbo.jalrinex_participantloanstatus(p_participantid) l
    GROUP BY l."ClientId", l."CompanyName", l."ParticipantId"
    ORDER BY l."CompanyName"
$$;

-- JALRINEX_SP_GetParticipantStatusforClient(ClientId, ParticipantId): one row per participated loan type
-- (SubLoanSetup.ParticipantLoanTypeId, returned as SubLoanType) of the participant at the client.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getparticipantstatusforclient(p_clientid integer, p_participantid integer)
RETURNS TABLE("ParticipantId" integer, "FundsEmployed" numeric, "EstimatedFees" numeric, "SubLoanType" integer)
LANGUAGE sql STABLE AS $$
    SELECT l."ParticipantId", SUM(l."FundsEmployed"), SUM(l."EstimatedFees"), COALESCE(l."LoanTypeId", 0)
    FROM dbo.jalrinex_participantloanstatus(p_participantid) l
    WHERE l."ClientId" = p_clientid
    GROUP BY l."ParticipantId", COALESCE(l."LoanTypeId", 0)
    ORDER BY 4
$$;

-- JALRINEX_SP_GetParticipantSubloanList (bare name, no arguments): every participant sub-loan (a sub-loan
-- setup with a participant) with its participant and client; LoanTypeValue is the participated loan type and
-- clientTypeId the GlobalEnums.MasterClientType of the sub-loan (2 master loan, 3 sub-loan), the two values
-- ParticipantRepository.GetFilteredParticipantSubLoan filters on.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getparticipantsubloanlist()
RETURNS TABLE("Id" integer, "ParticipantName" text, "ParticipantDBA" text, "ParticipantCode" text, "Address" text,
              "City" text, "State" text, "Zip" text, "Website" text, "IsActive" boolean, "Status" text,
              "ClientId" integer, "ClientName" text, "SubLoanSetupId" integer, "SubLoanNo" text, "ParticipantLoanNo" text,
              "LoanType" text, "LoanTypeValue" integer, "clientTypeId" integer)
LANGUAGE sql STABLE AS $$
    SELECT p."Id", p."ParticipantName"::text, p."ParticipantDBA"::text, p."ParticipantCode"::text, p."Address"::text,
           p."City"::text, p."State"::text, p."Zip"::text, p."Website"::text, s."IsActive",
           CASE WHEN s."IsActive" THEN 'Active' ELSE 'InActive' END,
           c."Id", c."CompanyName"::text, s."Id", s."SubLoanNo"::text, s."ParticipantLoanNo"::text,
           lt."Type"::text, COALESCE(s."ParticipantLoanTypeId", 0),
           CASE WHEN s."IsMasterLoan" THEN 2 ELSE 3 END
    FROM dbo."SubLoanSetup" s
    JOIN dbo."Participant" p ON p."Id" = s."ParticipantId"
    JOIN dbo."ClientDetail" c ON c."Id" = s."ClientId" AND NOT c."IsArchive"
    LEFT JOIN dbo."LoanType" lt ON lt."Id" = s."ParticipantLoanTypeId"
    ORDER BY p."ParticipantName", c."CompanyName", s."SubLoanNo"
$$;

-- JALRINEX_SP_GetCashTransactionSummary(DATE, ClientId, CustomerId, AccountExecutive, Checkno, InvoiceNo,
-- StartDate, EndDate, AmountFrom, AmountTo, PONumber): the cash receipts (ClientCash of active maintenances)
-- dated up to DATE, each as a check row (Sort 1: check number and amount, cash discount, the amount applied to
-- invoices, notes as Comments) followed by the invoices it paid (Sort 2: Invoice.PaymentTypeId = the cash id;
-- invoice amount as CollateralAmount, paid amount as CollectedAmount, invoice amount minus paid as Discounts).
-- 0 / NULL filters are off; StartDate/EndDate are whole days on the receipt date, AmountFrom/AmountTo bound
-- the check amount, InvoiceNo/PONumber keep the checks that paid such an invoice and only those invoice rows.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getcashtransactionsummary(p_date timestamptz, p_clientid integer, p_customerid integer,
    p_accountexecutive integer, p_checkno text, p_invoiceno text, p_startdate timestamptz, p_enddate timestamptz,
    p_amountfrom numeric, p_amountto numeric, p_ponumber text)
RETURNS TABLE("Date" timestamptz, "ClientId" integer, "ViewDocument" text, "AccountExeId" integer, "CustomerNo" text,
              "ClientName" text, "CustomerName" text, "ClientTotal" text, "CheckNo" text, "PONumber" text,
              "CheckAmount" numeric, "CollateralAmount" numeric, "Discounts" numeric, "CollectedAmount" numeric,
              "AccountExecutive" text, "InvoiceNo" text, "InvoiceDate" timestamptz, "Comments" text,
              "ClientCashId" integer, "Sort" integer)
LANGUAGE sql STABLE AS $$
    WITH checks AS (
        SELECT cc."Id", COALESCE(m."TransactionDate", cc."CreatedOn") AS "Date", c."Id" AS "ClientId", c."CompanyName"::text AS "ClientName",
               cu."CustomerNo"::text AS "CustomerNo", cu."CustomerName"::text AS "CustomerName", cc."CheckNo"::text AS "CheckNo",
               cc."CheckAmount", cc."Discount", cc."Notes"::text AS "Notes",
               COALESCE(ms."AccExecutive", 0) AS "AccountExeId", u."Name"::text AS "AccountExecutive",
               EXISTS (SELECT 1 FROM dbo."Document" d WHERE d."DocumentTypeId" = 13 AND d."DocumentTypeValue" = cc."Id" AND d."IsActive") AS "HasDocument"
        FROM dbo."ClientCash" cc
        JOIN dbo."ClientMaintenance" m ON m."Id" = cc."MaintenanceId" AND m."IsActive"
        JOIN dbo."ClientDetail" c ON c."Id" = m."ClientId"
        LEFT JOIN dbo."CustomerDetail" cu ON cu."Id" = cc."CustomerId"
        LEFT JOIN LATERAL (SELECT x."AccExecutive" FROM dbo."MasterClientSetup" x WHERE x."ClientId" = c."Id" ORDER BY x."Id" LIMIT 1) ms ON true
        LEFT JOIN dbo."AccountExecutive" ae ON ae."Id" = ms."AccExecutive"
        LEFT JOIN dbo."User" u ON u."Id" = ae."UserId"
        WHERE cc."IsActive"
          AND (p_date IS NULL OR COALESCE(m."TransactionDate", cc."CreatedOn") <= p_date)
          AND (COALESCE(p_clientid, 0) = 0 OR c."Id" = p_clientid)
          AND (COALESCE(p_customerid, 0) = 0 OR cc."CustomerId" = p_customerid)
          AND (COALESCE(p_accountexecutive, 0) = 0 OR ms."AccExecutive" = p_accountexecutive)
          AND (p_checkno IS NULL OR p_checkno = '' OR cc."CheckNo" = p_checkno::citext)
          AND (p_startdate IS NULL OR COALESCE(m."TransactionDate", cc."CreatedOn") >= p_startdate::date)
          AND (p_enddate IS NULL OR COALESCE(m."TransactionDate", cc."CreatedOn") < p_enddate::date + 1)
          AND (p_amountfrom IS NULL OR cc."CheckAmount" >= p_amountfrom)
          AND (p_amountto IS NULL OR cc."CheckAmount" <= p_amountto)
    ), invoices AS (
        SELECT i.*, ch."Id" AS "CashId"
        FROM checks ch
        JOIN dbo."Invoice" i ON i."PaymentTypeId" = ch."Id" AND i."PaymentType" IN (1, 2) AND i."IsActive"
    ), kept AS (
        SELECT ch.* FROM checks ch
        WHERE (COALESCE(p_invoiceno, '') = '' AND COALESCE(p_ponumber, '') = '')
           OR EXISTS (SELECT 1 FROM invoices iv WHERE iv."CashId" = ch."Id"
                        AND (COALESCE(p_invoiceno, '') = '' OR iv."InvoiceNo" = p_invoiceno::citext)
                        AND (COALESCE(p_ponumber, '') = '' OR iv."PONumber" = p_ponumber::citext))
    )
    SELECT k."Date", k."ClientId", CASE WHEN k."HasDocument" THEN 'View Document' ELSE '' END, k."AccountExeId", k."CustomerNo",
           k."ClientName", k."CustomerName", NULL::text, k."CheckNo", NULL::text,
           k."CheckAmount", NULL::numeric, k."Discount",
           (SELECT SUM(iv."PaidAmount") FROM invoices iv WHERE iv."CashId" = k."Id"),
           k."AccountExecutive", NULL::text, NULL::timestamptz, k."Notes", k."Id", 1
    FROM kept k
    UNION ALL
    SELECT k."Date", k."ClientId", NULL::text, k."AccountExeId", k."CustomerNo",
           k."ClientName", k."CustomerName", NULL::text, k."CheckNo", iv."PONumber"::text,
           NULL::numeric, iv."InvoiceAmount", COALESCE(iv."InvoiceAmount", 0) - COALESCE(iv."PaidAmount", 0), iv."PaidAmount",
           k."AccountExecutive", iv."InvoiceNo"::text, iv."InvoiceDate", NULL::text, k."Id", 2
    FROM kept k
    JOIN invoices iv ON iv."CashId" = k."Id"
    WHERE (COALESCE(p_invoiceno, '') = '' OR iv."InvoiceNo" = p_invoiceno::citext)
      AND (COALESCE(p_ponumber, '') = '' OR iv."PONumber" = p_ponumber::citext)
    ORDER BY 6, 1, 19, 20, 16
$$;

-- JALRINEX_SP_GetChargeBackReportMonthly(DATE): the monthly chargeback report the monthly client report batch
-- mails, for the calendar month before DATE's month: every active invoice charged back in that month through
-- an active dilutive (maintenance type 4) or non-dilutive (5) chargeback, with its assignment, reason code and
-- type; TotalCBAmount totals the gross amounts per client and customer, OverallTotalAmount the whole month.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getchargebackreportmonthly(p_date timestamptz)
RETURNS TABLE("ClientId" integer, "CustomerId" integer, "CB_FromDate" text, "CB_ToDate" text, "reportType" text,
              "CustomerName" text, "InvoiceNo" text, "PONumber" text, "AssignmentPostingDate" timestamp,
              "AssignmentNumber" text, "InvoiceDate" timestamp, "GrossAmount" numeric, "ChargeBackDate" timestamp,
              "ChargeBackReasonCode" text, "DilutiveType" text, "TotalCBAmount" numeric, "OverallTotalAmount" numeric)
LANGUAGE sql STABLE AS $$
    WITH period AS (
        SELECT (date_trunc('month', COALESCE(p_date, now())::timestamp) - interval '1 month')::date AS "From",
               date_trunc('month', COALESCE(p_date, now())::timestamp)::date AS "To"
    )
    SELECT m."ClientId", i."CustomerId", to_char(pe."From", 'MM/DD/YYYY'), to_char(pe."To" - 1, 'MM/DD/YYYY'), NULL::text,
           cu."CustomerName"::text, i."InvoiceNo"::text, i."PONumber"::text,
           COALESCE(a."ApprovedDate", a."AssignmentDate", a."CreatedOn", i."CreatedOn")::timestamp,
           a."AssignmentNumber"::text, COALESCE(i."InvoiceDate", i."CreatedOn", i."ChargeBackDate")::timestamp,
           i."GrossAmount", i."ChargeBackDate"::timestamp, code."ChargeBackCode"::text,
           CASE WHEN m."MaintenanceTypeId" = 4 THEN 'Dilutive' ELSE 'Non-Dilutive' END,
           SUM(i."GrossAmount") OVER (PARTITION BY m."ClientId", i."CustomerId"),
           SUM(i."GrossAmount") OVER ()
    FROM period pe
    JOIN dbo."Invoice" i ON i."ChargeBackDate" >= pe."From" AND i."ChargeBackDate" < pe."To"
    JOIN dbo."ClientChargeBack" cb ON cb."Id" = i."ChargeBackId" AND cb."IsActive"
    JOIN dbo."ClientMaintenance" m ON m."Id" = cb."MaintenanceId" AND m."IsActive" AND m."MaintenanceTypeId" IN (4, 5)
    LEFT JOIN dbo."Assignment" a ON a."Id" = i."AssignmentId"
    LEFT JOIN dbo."CustomerDetail" cu ON cu."Id" = i."CustomerId"
    LEFT JOIN dbo."ChargeBackCodes" code ON code."Id" = cb."ChargeBackCodeId"
    WHERE i."IsActive" AND i."IsChargeBack"
    ORDER BY cu."CustomerName", i."ChargeBackDate", i."InvoiceNo"
$$;
