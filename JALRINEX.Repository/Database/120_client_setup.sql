-- Client setup: the procedures of the client status, client list and client maintenance jobs as
-- PostgreSQL functions, written from their callers (ClientStatusRepository, ClientListRepository,
-- ClientEstimatedFeeRepository) and the ledger the code writes.
--
-- The ledger is dbo."Transaction": CollateralAmount accumulates the gross collateral of a sub-loan (assignments +,
-- cash and charge-backs -, collateral adjustments +/-); the loan balance (funds employed) is
-- Fees + ClientAdvances + WriteOff - CollectedAmount, as ClientListRepository.GetClientLoanBalances computes it.
-- Client rows only: a transaction with a ParticipantId belongs to a participant. The AR position is the client's
-- master loan (the sub-loan saved with the master client setup, which assignments post to).

-- Balance of one sub-loan's client ledger up to (and excluding) a moment; NULL moment = all rows.
-- Kept apart from dbo.r18_fundsemployed (180) and r_status (170): client rows of one sub-loan only, WriteOff counted, archived rows out.
CREATE OR REPLACE FUNCTION dbo.jalrinex_fn_subloanbalance(p_subloansetupid integer, p_before timestamptz)
RETURNS numeric LANGUAGE sql STABLE AS $$
    SELECT COALESCE(SUM(COALESCE(t."Fees", 0) + COALESCE(t."ClientAdvances", 0) + COALESCE(t."WriteOff", 0)
                        - COALESCE(t."CollectedAmount", 0)), 0)
    FROM dbo."Transaction" t
    WHERE t."SubLoanSetupId" = p_subloansetupid AND t."IsActive" AND NOT t."IsArchive"
      AND COALESCE(t."ParticipantId", 0) = 0
      AND (p_before IS NULL OR COALESCE(t."DateApproved", t."CreatedOn") < p_before)
$$;

-- Gross collateral of one sub-loan's client ledger.
CREATE OR REPLACE FUNCTION dbo.jalrinex_fn_subloancollateral(p_subloansetupid integer)
RETURNS numeric LANGUAGE sql STABLE AS $$
    SELECT COALESCE(SUM(t."CollateralAmount"), 0)
    FROM dbo."Transaction" t
    WHERE t."SubLoanSetupId" = p_subloansetupid AND t."IsActive" AND NOT t."IsArchive"
      AND COALESCE(t."ParticipantId", 0) = 0
$$;

-- The estimated fee of a sub-loan as last computed (latest EstimatedFeeDate) in the current month; 0 when none.
CREATE OR REPLACE FUNCTION dbo.jalrinex_fn_subloanestimatedfee(p_subloansetupid integer)
RETURNS numeric LANGUAGE sql STABLE AS $$
    SELECT COALESCE((SELECT f."EstimatedFee" FROM dbo."ClientEstimatedFee" f
                     WHERE f."SubLoanSetupId" = p_subloansetupid
                       AND f."EstimatedFeeDate" >= date_trunc('month', now())
                     ORDER BY f."EstimatedFeeDate" DESC, f."Id" DESC LIMIT 1), 0)
$$;

-- ClientEstimatedFeeRepository.UpdateClientEstimatedFee (function import, Date = today): recomputes, for every
-- active client sub-loan (participation loans excluded), the month-to-date figures up to Date and stores one
-- ClientEstimatedFee row per sub-loan for that date (rows of the same date are replaced).
-- Interest = the sum of the day-end loan balances from the first of the month to Date x rate / 100 / day basis
-- (rate and basis from the client's latest Pricing for the master loan, from the sub-loan otherwise; basis 360
-- when none); factoring commission = assignments (sales) of the month x Pricing.FactCommissionRate / 100, on the
-- master loan only. EstimatedFee = interest + commission.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_insertclientestimatedfee(p_date timestamp)
RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    v_day   date := COALESCE(p_date, now())::date;
    v_start date := date_trunc('month', COALESCE(p_date, now()))::date;
    v_end   timestamptz := (COALESCE(p_date, now())::date + 1)::timestamptz;
BEGIN
    DELETE FROM dbo."ClientEstimatedFee" WHERE "EstimatedFeeDate"::date = v_day;

    INSERT INTO dbo."ClientEstimatedFee" ("ClientId", "SubLoanTypeId", "SubLoanNo", "SubLoanSetupId", "EstimatedFeeDate",
        "Sales", "Advances", "Collections", "Adjustments", "FundsEmployed", "InterestAmount", "FactoringCommissionMTD",
        "EstimatedFee", "IsMasterLoan")
    SELECT s."ClientId", s."SubLoanType", s."SubLoanNo", s."Id", v_day::timestamptz,
           m.sales, m.advances, m.collections, m.adjustments,
           dbo.jalrinex_fn_subloanbalance(s."Id", v_end),
           ROUND(i.interest, 2), ROUND(c.commission, 2), ROUND(i.interest + c.commission, 2), s."IsMasterLoan"
    FROM dbo."SubLoanSetup" s
    JOIN dbo."ClientDetail" cd ON cd."Id" = s."ClientId" AND cd."IsActive" AND NOT cd."IsArchive"
    LEFT JOIN LATERAL (
        SELECT p."InterestRate", p."InterestCalcDays", p."FactCommissionRate"
        FROM dbo."Pricing" p WHERE p."ClientId" = s."ClientId"
        ORDER BY p."EffectiveDate" DESC NULLS LAST, p."Id" DESC LIMIT 1) p ON true
    CROSS JOIN LATERAL (
        SELECT COALESCE(SUM(CASE WHEN t."TypeId" = 1 THEN t."CollateralAmount" END), 0) AS sales,
               COALESCE(SUM(t."ClientAdvances"), 0) AS advances,
               COALESCE(SUM(t."CollectedAmount"), 0) AS collections,
               COALESCE(SUM(CASE WHEN t."TypeId" = 6 THEN COALESCE(t."Fees", 0) + COALESCE(t."WriteOff", 0) END), 0) AS adjustments
        FROM dbo."Transaction" t
        WHERE t."SubLoanSetupId" = s."Id" AND t."IsActive" AND NOT t."IsArchive" AND COALESCE(t."ParticipantId", 0) = 0
          AND COALESCE(t."DateApproved", t."CreatedOn") >= v_start::timestamptz
          AND COALESCE(t."DateApproved", t."CreatedOn") < v_end) m
    CROSS JOIN LATERAL (
        SELECT COALESCE(SUM(dbo.jalrinex_fn_subloanbalance(s."Id", (d::date + 1)::timestamptz)), 0)
               * COALESCE(CASE WHEN s."IsMasterLoan" THEN p."InterestRate" END, s."InterestRate", p."InterestRate", 0) / 100
               / COALESCE(NULLIF(CASE WHEN s."IsMasterLoan" THEN p."InterestCalcDays" END, 0), NULLIF(s."InterestCalcDays", 0),
                          NULLIF(p."InterestCalcDays", 0), 360) AS interest
        FROM generate_series(v_start, v_day, interval '1 day') d) i
    CROSS JOIN LATERAL (
        SELECT CASE WHEN s."IsMasterLoan" THEN m.sales * COALESCE(p."FactCommissionRate", 0) / 100 ELSE 0 END AS commission) c
    WHERE s."IsActive" AND s."SubLoanType" <> 5;
END
$$;

-- ClientStatusRepository.GetARClientStatus: "JALRINEX_SP_GetClientStatusARDetail @ClientId", read as
-- JALRINEX_SP_GetClientStatusARDetail1_Result, first row. One row for an existing client: its master loan's
-- gross receivable, the active ineligible set-asides, the open balance of its ineligible invoices, net
-- eligible AR, the advance rate (percent, master client setup), gross available = net eligible x rate / 100,
-- funds employed (master loan balance) and the estimated fee of the master loan this month.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getclientstatusardetail(p_clientid integer)
RETURNS TABLE("GrossReceivable" numeric, "IneligibleSetAsides" numeric, "IneligibleInvoices" numeric,
              "NeteligibleAccountReceivables" numeric, "xAdvanceRate" numeric, "GrossAvailable" numeric,
              "FundsEmployed" numeric, "EstimatedFee" numeric, "ClientName" text, "MasterLoanType" integer)
LANGUAGE sql STABLE AS $$
    WITH c AS (
        SELECT cd."Id", cd."CompanyName"::text AS name, ms."MasterLoanType", COALESCE(ms."AdvanceRate", 0) AS rate,
               (SELECT s."Id" FROM dbo."SubLoanSetup" s WHERE s."ClientId" = cd."Id" AND s."IsMasterLoan" AND s."IsActive"
                ORDER BY s."Id" LIMIT 1) AS masterloan
        FROM dbo."ClientDetail" cd
        LEFT JOIN dbo."MasterClientSetup" ms ON ms."ClientId" = cd."Id"
        WHERE cd."Id" = $1
        ORDER BY ms."Id" DESC NULLS LAST LIMIT 1),
    v AS (
        SELECT c.*,
               dbo.jalrinex_fn_subloancollateral(c.masterloan) AS gross,
               (SELECT COALESCE(SUM(a."Amount"), 0) FROM dbo."InEligibleSetAside" a WHERE a."ClientId" = c."Id" AND a."IsActive") AS setaside,
               (SELECT COALESCE(SUM(COALESCE(i."InvoiceAmount", 0) - COALESCE(i."PaidAmount", 0)), 0)
                FROM dbo."Invoice" i JOIN dbo."Assignment" asg ON asg."Id" = i."AssignmentId"
                WHERE asg."ClientId" = c."Id" AND asg."IsActive" AND NOT asg."IsArchive"
                  AND i."IsActive" AND NOT i."IsEligible" AND NOT i."IsPaid" AND NOT i."IsChargeBack") AS inelig
        FROM c)
    SELECT v.gross, v.setaside, v.inelig, v.gross - v.setaside - v.inelig, v.rate,
           ROUND((v.gross - v.setaside - v.inelig) * v.rate / 100, 2),
           dbo.jalrinex_fn_subloanbalance(v.masterloan, NULL), dbo.jalrinex_fn_subloanestimatedfee(v.masterloan),
           v.name, v."MasterLoanType"
    FROM v
$$;

-- ClientStatusRepository.GetClientStatusbyType: "JALRINEX_SP_GetClientStatusbyType @ClientId, @LoanType". One row
-- per active sub-loan (not the master loan) of that loan type: gross collateral, ineligible collateral (latest
-- InEligibleCollateralDaily row of the sub-loan), net eligible, advance rate, gross available, funds employed
-- and estimated fee. No column is NULL (the caller reads .Value on them).
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getclientstatusbytype(p_clientid integer, p_loantype integer)
RETURNS TABLE("Id" integer, "SubLoanNo" text, "GrossAmount" numeric, "IneligibleAmount" numeric,
              "NetEligibleAmount" numeric, "xAdvanceRate" numeric, "GrossAvailable" numeric,
              "FundsEmployed" numeric, "EstimatedFee" numeric)
LANGUAGE sql STABLE AS $$
    SELECT v."Id", v."SubLoanNo", v.gross, v.inelig, v.gross - v.inelig, v.rate,
           ROUND((v.gross - v.inelig) * v.rate / 100, 2),
           dbo.jalrinex_fn_subloanbalance(v."Id", NULL), dbo.jalrinex_fn_subloanestimatedfee(v."Id")
    FROM (SELECT s."Id", s."SubLoanNo"::text AS "SubLoanNo", COALESCE(s."AdvanceRate", 0) AS rate,
                 dbo.jalrinex_fn_subloancollateral(s."Id") AS gross,
                 COALESCE((SELECT d."InEligibleAmount" FROM dbo."InEligibleCollateralDaily" d WHERE d."SubLoanSetupId" = s."Id"
                           ORDER BY d."InEligibleCollateralDate" DESC NULLS LAST, d."Id" DESC LIMIT 1), 0) AS inelig
          FROM dbo."SubLoanSetup" s
          WHERE s."ClientId" = $1 AND s."SubLoanType" = $2 AND s."IsActive" AND NOT s."IsMasterLoan") v
    ORDER BY v."Id"
$$;

-- ClientStatusRepository.GetDetailIneligible: "EXEC JALRINEX_SP_GetIneligibleDetailForClient @ClientId", read as
-- DetailIneligibleModel, first row. One row for an existing client: the open balance of its ineligible invoices
-- by reason (Invoice.InEligibleId = GlobalEnums.IneligibleReasonCode: 1 cross age = CSA 3a, 2 days ineligible = 3b,
-- 3 customer concentration = 3c, 4 concentration limit = 3d, 5 customer credit limit = 3e, any other = 3f) and the
-- total; LoanType is the name of the master loan type.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getineligibledetailforclient(p_clientid integer)
RETURNS TABLE("Id" integer, "ClientId" integer, "CustomerId" integer, "ClientName" text, "LoanType" text,
              "CrossAgeCSA_3a" numeric, "DaysIneligibleCSA_3b" numeric, "CustomerConcentrationCSA_3c" numeric,
              "ConcentrationLimitCSA_3d" numeric, "CustomerCreditLimitCSA_3e" numeric, "OthersCSA_3f" numeric,
              "OverallIneligibleTotal" numeric)
LANGUAGE sql STABLE AS $$
    SELECT cd."Id", cd."Id", 0, cd."CompanyName"::text, lt."Type"::text,
           COALESCE(SUM(x.open) FILTER (WHERE x.reason = 1), 0),
           COALESCE(SUM(x.open) FILTER (WHERE x.reason = 2), 0),
           COALESCE(SUM(x.open) FILTER (WHERE x.reason = 3), 0),
           COALESCE(SUM(x.open) FILTER (WHERE x.reason = 4), 0),
           COALESCE(SUM(x.open) FILTER (WHERE x.reason = 5), 0),
           COALESCE(SUM(x.open) FILTER (WHERE x.reason NOT IN (1, 2, 3, 4, 5)), 0),
           COALESCE(SUM(x.open), 0)
    FROM dbo."ClientDetail" cd
    LEFT JOIN LATERAL (SELECT m."MasterLoanType" FROM dbo."MasterClientSetup" m WHERE m."ClientId" = cd."Id"
                       ORDER BY m."Id" DESC LIMIT 1) ms ON true
    LEFT JOIN dbo."LoanType" lt ON lt."Id" = ms."MasterLoanType"
    LEFT JOIN LATERAL (
        SELECT COALESCE(i."InEligibleId", 0) AS reason, COALESCE(i."InvoiceAmount", 0) - COALESCE(i."PaidAmount", 0) AS open
        FROM dbo."Invoice" i JOIN dbo."Assignment" asg ON asg."Id" = i."AssignmentId"
        WHERE asg."ClientId" = cd."Id" AND asg."IsActive" AND NOT asg."IsArchive"
          AND i."IsActive" AND NOT i."IsEligible" AND NOT i."IsPaid" AND NOT i."IsChargeBack") x ON true
    WHERE cd."Id" = $1
    GROUP BY cd."Id", cd."CompanyName", lt."Type"
$$;

-- ClientListRepository.GetClientList / GetSubLoanList: "EXEC [JALRINEX_SP_GetClientList] @AccountExective,
-- @LoanType, @ClientType" (NULL, or 0, = no filter; ClientType 1 = All, 2 = master clients, 3 = sub-loans). Rows of
-- the approved, active clients (clientTypeId 2, loan = the master loan) and of their approved, active sub-loans
-- other than the master loan and participation loans (clientTypeId 3), with the loan's balance (LoanBalance) and
-- the client's balance over all its loans (ClientLoanBalance).
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getclientlist(p_accountexecutive integer, p_loantype integer, p_clienttype integer)
RETURNS TABLE("ClientId" integer, "IsSelect" boolean, "ClientName" text, "ClientType" text, "LoanType" text,
              "LoanBalance" numeric, "ClientLoanBalance" numeric, "AccountExecutive" integer, "MasterClientType" integer,
              "MasterLoanType" integer, "SubLoanSetupId" integer, "LoanTypeValue" integer, "clientTypeId" integer,
              "accountExecutiveValue" integer, "reportType" text)
LANGUAGE sql STABLE AS $$
    WITH clients AS (
        SELECT cd."Id", cd."CompanyName"::text AS name, ms."AccExecutive", ms."MasterLoanType",
               (SELECT COALESCE(SUM(COALESCE(t."Fees", 0) + COALESCE(t."ClientAdvances", 0) + COALESCE(t."WriteOff", 0)
                                    - COALESCE(t."CollectedAmount", 0)), 0)
                FROM dbo."Transaction" t
                WHERE t."ClientId" = cd."Id" AND t."IsActive" AND NOT t."IsArchive" AND COALESCE(t."ParticipantId", 0) = 0) AS clientbalance
        FROM dbo."ClientDetail" cd
        JOIN LATERAL (SELECT m."AccExecutive", m."MasterLoanType" FROM dbo."MasterClientSetup" m WHERE m."ClientId" = cd."Id"
                      ORDER BY m."Id" DESC LIMIT 1) ms ON true
        WHERE cd."IsActive" AND NOT cd."IsArchive" AND cd."WorkFlowRuleId" = 7),
    loans AS (
        SELECT c."Id" AS clientid, c.name, c."AccExecutive", c."MasterLoanType", c.clientbalance, 2 AS kind,
               COALESCE((SELECT s."Id" FROM dbo."SubLoanSetup" s WHERE s."ClientId" = c."Id" AND s."IsMasterLoan" AND s."IsActive"
                         ORDER BY s."Id" LIMIT 1), 0) AS loanid,
               COALESCE(c."MasterLoanType", 0) AS loantype
        FROM clients c
        UNION ALL
        SELECT c."Id", c.name, c."AccExecutive", c."MasterLoanType", c.clientbalance, 3, s."Id", s."SubLoanType"
        FROM clients c JOIN dbo."SubLoanSetup" s ON s."ClientId" = c."Id"
        WHERE s."IsActive" AND NOT s."IsMasterLoan" AND s."SubLoanType" <> 5 AND s."WorkFlowRuleId" = 10)
    SELECT l.clientid, false, l.name, CASE l.kind WHEN 2 THEN 'Master Client' ELSE 'Sub-loan' END, lt."Type"::text,
           dbo.jalrinex_fn_subloanbalance(l.loanid, NULL), l.clientbalance, l."AccExecutive", l.kind, l."MasterLoanType",
           l.loanid, l.loantype, l.kind, COALESCE(l."AccExecutive", 0), NULL::text
    FROM loans l
    LEFT JOIN dbo."LoanType" lt ON lt."Id" = l.loantype
    WHERE (COALESCE($1, 0) = 0 OR l."AccExecutive" = $1)
      AND (COALESCE($2, 0) = 0 OR l.loantype = $2)
      AND (COALESCE($3, 0) IN (0, 1) OR l.kind = $3)
    ORDER BY l.name, l.kind, l.loanid
$$;
