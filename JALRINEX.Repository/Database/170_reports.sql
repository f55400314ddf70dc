-- Reports: the report procedures as PostgreSQL functions.
-- Written from their callers (the repositories' EXEC texts and parameter mapping) and result classes.
--
-- Shared rules (one place, used by every report below):
-- * Receivables are the active invoices of active, approved assignments (WorkFlowRuleId 16 AssignmentApproved, with
--   ApprovedDate on or before the as-of date) that are neither paid nor charged back by the as-of date; the client is the assignment's.
--   Balance = InvoiceAmount - PaidAmount.
-- * Aging buckets: by days past the due date (as-of date minus InvoiceDueDate): Current_ <= 0, 1-30, 31-60,
--   61-90, 91-120, above 120. The invoice-date aging uses days since InvoiceDate with the same limits.
-- * Loan ledger arithmetic from Transaction rows (active ones; a reversal adds a negated copy), as the posting code writes
--   them (an assignment posts +collateral, a cash application -invoice amounts as collateral and the cash as CollectedAmount,
--   a short pay the shortage back as collateral): collateral change = CollateralAmount,
--   funds employed change = ClientAdvances + Fees - CollectedAmount, reserves = collateral - funds employed.
-- * A NULL or '' (SQL Server's empty date) as-of date means today. Id filters: 0 (or NULL) means all;
--   the -1 defaults of the search models (eligibility, recourse, status) mean all.
-- The repositories send '' for an unset date in some calls and a timestamptz otherwise: the DO block at the end
-- adds text overloads for those functions, which read '' as NULL.

CREATE OR REPLACE FUNCTION dbo.r_day(p timestamptz) RETURNS date LANGUAGE sql IMMUTABLE AS
$$ SELECT coalesce(p, now())::date $$;

-- amount if days falls in bucket k (0 current, 1 1-30, 2 31-60, 3 61-90, 4 91-120, 5 above 120), else 0
CREATE OR REPLACE FUNCTION dbo.r_b(days int, k int, amount numeric) RETURNS numeric LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN (CASE WHEN days <= 0 THEN 0 WHEN days <= 30 THEN 1 WHEN days <= 60 THEN 2 WHEN days <= 90 THEN 3
                         WHEN days <= 120 THEN 4 ELSE 5 END) = k THEN coalesce(amount, 0) ELSE 0 END $$;

-- the past-due filter: the PastDueList descriptions ('1-30', '30+', ...); '' or NULL = all
CREATE OR REPLACE FUNCTION dbo.r_pastdue(days int, pd text) RETURNS boolean LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE coalesce(trim(pd), '')
    WHEN '' THEN true WHEN '1-30' THEN days BETWEEN 1 AND 30 WHEN '30+' THEN days > 30
    WHEN '31-60' THEN days BETWEEN 31 AND 60 WHEN '60+' THEN days > 60 WHEN '61-90' THEN days BETWEEN 61 AND 90
    WHEN '90+' THEN days > 90 WHEN '91-120' THEN days BETWEEN 91 AND 120 WHEN '120+' THEN days > 120
    ELSE true END $$;

CREATE OR REPLACE FUNCTION dbo.r_like(v text, f text) RETURNS boolean LANGUAGE sql IMMUTABLE AS
$$ SELECT coalesce(f, '') = '' OR coalesce(v, '') ILIKE '%' || f || '%' $$;

-- The open receivables as of a date, with the client/customer facts the reports filter on.
CREATE TYPE dbo.r_invrow AS (inv_id int, client_id int, client_name text, client_no text, customer_id int, customer_name text,
    customer_no text, invoice_no text, po_number text, assignment_id int, assignment_no text, assignment_date timestamptz,
    invoice_date timestamptz, due_date timestamptz, gross numeric, discount numeric, amount numeric, balance numeric,
    is_eligible boolean, reason_code text, is_verified boolean, acc_exec int, recourse int, group_code int,
    surcharge boolean, days_due int, days_inv int, asof timestamptz,
    is_open boolean, open_discount boolean, paid_amount numeric, paid_date timestamptz, relationship_id int);

-- Kept apart from r18_openinvoices (180): approval by ApprovedDate too, compared by day, not by moment.
-- every invoice of an approved assignment (is_open: unpaid and not charged back as of the date)
CREATE OR REPLACE FUNCTION dbo.r_invall(p_asof timestamptz) RETURNS SETOF dbo.r_invrow LANGUAGE sql STABLE AS $$
  SELECT i."Id", a."ClientId", c."CompanyName"::text, m."ClientNo"::text, i."CustomerId", cu."CustomerName"::text,
         cu."CustomerNo"::text, i."InvoiceNo"::text, i."PONumber"::text, a."Id", a."AssignmentNumber"::text, a."AssignmentDate",
         i."InvoiceDate", i."InvoiceDueDate", coalesce(i."GrossAmount", i."InvoiceAmount", 0), coalesce(i."DiscountAmount", 0),
         coalesce(i."InvoiceAmount", 0), coalesce(i."InvoiceAmount", 0) - coalesce(i."PaidAmount", 0),
         i."IsEligible", ic."IneligibleCodeName"::text, i."IsVerified", coalesce(m."AccExecutive", 0), coalesce(m."Recourse", 0),
         coalesce(m."GroupCode", 0), coalesce(cci."Surcharge", false),
         dbo.r_day(p_asof) - coalesce(i."InvoiceDueDate", i."InvoiceDate")::date, dbo.r_day(p_asof) - i."InvoiceDate"::date,
         coalesce(p_asof, date_trunc('day', now())),
         NOT (i."IsPaid" AND coalesce(i."PaidDate"::date, dbo.r_day(p_asof)) <= dbo.r_day(p_asof))
           AND NOT (i."IsChargeBack" AND coalesce(i."ChargeBackDate"::date, dbo.r_day(p_asof)) <= dbo.r_day(p_asof)),
         i."IsOpenDiscount", coalesce(i."PaidAmount", 0), i."PaidDate",
         (SELECT x."Id" FROM dbo."CustomerClientRelationship" x WHERE x."ClientId" = a."ClientId" AND x."CustomerId" = i."CustomerId" ORDER BY x."IsActive" DESC, x."Id" DESC LIMIT 1)
  FROM dbo."Invoice" i
  JOIN dbo."Assignment" a ON a."Id" = i."AssignmentId" AND a."IsActive" AND (a."WorkFlowRuleId" = 16 OR a."ApprovedDate" IS NOT NULL)
       AND coalesce(a."ApprovedDate"::date, dbo.r_day(p_asof)) <= dbo.r_day(p_asof)
  JOIN dbo."ClientDetail" c ON c."Id" = a."ClientId"
  LEFT JOIN dbo."CustomerDetail" cu ON cu."Id" = i."CustomerId"
  LEFT JOIN LATERAL (SELECT * FROM dbo."MasterClientSetup" x WHERE x."ClientId" = a."ClientId" ORDER BY x."Id" DESC LIMIT 1) m ON true
  LEFT JOIN LATERAL (SELECT * FROM dbo."CustomerCreditInsurance" x WHERE x."CustomerId" = i."CustomerId" ORDER BY x."Id" DESC LIMIT 1) cci ON true
  LEFT JOIN dbo."IneligibleCode" ic ON ic."Id" = i."InEligibleId"
  WHERE i."IsActive"
$$;
CREATE OR REPLACE FUNCTION dbo.r_inv(p_asof timestamptz) RETURNS SETOF dbo.r_invrow LANGUAGE sql STABLE AS $$
  SELECT * FROM dbo.r_invall(p_asof) r WHERE r.is_open
$$;

-- ========== AR aging and invoice-date aging: ARAgingListModel rows ==========
CREATE TYPE dbo.r_agingrow AS ("ClientId" int, "CustomerId" int, "InvoiceId" int, "AssignmentId" int, "ClientName" text, "CustomerName" text,
    "InvoiceNo" text, "PONumber" text, "Status" text, "Notes" text, "EligibilityStatus" text, "Current_" numeric,
    "Days_1_30" numeric, "Days_31_60" numeric, "Days_61_90" numeric, "Days_91_120" numeric, "Days_Above120" numeric,
    "Balance" numeric, "InvoiceDate" timestamptz, "DueDate" timestamptz);
-- p_level: 'client', 'customer' or 'invoice'; p_bydate: age by invoice date instead of due date.
CREATE OR REPLACE FUNCTION dbo.r_aging(p_level text, p_bydate boolean, p_asof timestamptz, p_invno text, p_po text, p_elig int,
    p_ae int, p_pastdue text, p_recourse int, p_customer int, p_client int)
RETURNS SETOF dbo.r_agingrow
LANGUAGE sql STABLE AS $$
  WITH r AS (
    SELECT r.*, CASE WHEN p_bydate THEN r.days_inv ELSE r.days_due END AS d FROM dbo.r_inv(p_asof) r
    WHERE dbo.r_like(r.invoice_no, p_invno) AND dbo.r_like(r.po_number, p_po)
      AND (coalesce(p_elig, -1) NOT IN (0, 1) OR r.is_eligible = (p_elig = 1))
      AND (coalesce(p_ae, 0) <= 0 OR r.acc_exec = p_ae)
      AND (coalesce(p_recourse, -1) NOT IN (0, 1) OR r.recourse = p_recourse)
      AND (coalesce(p_customer, 0) <= 0 OR r.customer_id = p_customer)
      AND (coalesce(p_client, 0) <= 0 OR r.client_id = p_client))
  SELECT r.client_id, coalesce(min(r.customer_id) FILTER (WHERE p_level <> 'client'), 0),
         coalesce(min(r.inv_id) FILTER (WHERE p_level = 'invoice'), 0), coalesce(min(r.assignment_id) FILTER (WHERE p_level = 'invoice'), 0),
         min(r.client_name), min(r.customer_name) FILTER (WHERE p_level <> 'client'),
         min(r.invoice_no) FILTER (WHERE p_level = 'invoice'), min(r.po_number) FILTER (WHERE p_level = 'invoice'),
         CASE WHEN p_level = 'invoice' THEN CASE WHEN bool_and(r.is_eligible) THEN 'Eligible' ELSE 'Ineligible' END END, NULL::text,
         CASE WHEN p_level = 'invoice' THEN CASE WHEN bool_and(r.is_eligible) THEN 'Eligible' ELSE 'Ineligible' END END,
         sum(dbo.r_b(r.d, 0, r.balance)), sum(dbo.r_b(r.d, 1, r.balance)), sum(dbo.r_b(r.d, 2, r.balance)),
         sum(dbo.r_b(r.d, 3, r.balance)), sum(dbo.r_b(r.d, 4, r.balance)), sum(dbo.r_b(r.d, 5, r.balance)), sum(r.balance),
         CASE WHEN p_level = 'invoice' THEN min(r.invoice_date) ELSE min(r.asof) END,
         CASE WHEN p_level = 'invoice' THEN min(r.due_date) ELSE min(r.asof) END
  FROM r WHERE dbo.r_pastdue(r.d, p_pastdue)
  GROUP BY r.client_id, CASE WHEN p_level <> 'client' THEN r.customer_id END, CASE WHEN p_level = 'invoice' THEN r.inv_id END
  ORDER BY min(r.client_name), min(r.customer_name), min(r.invoice_no)
$$;


CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getaragingclientdetail(p_asof timestamptz, p_invno text, p_po text, p_elig int, p_ae int, p_pastdue text, p_recourse int)
RETURNS SETOF dbo.r_agingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_aging('client', false, p_asof, p_invno, p_po, p_elig, p_ae, p_pastdue, p_recourse, 0, 0) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getaragingcustomerdetail(p_asof timestamptz, p_invno text, p_po text, p_elig int, p_ae int, p_pastdue text, p_recourse int)
RETURNS SETOF dbo.r_agingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_aging('customer', false, p_asof, p_invno, p_po, p_elig, p_ae, p_pastdue, p_recourse, 0, 0) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getaraginginvoicelist(p_asof timestamptz, p_invno text, p_po text, p_elig int, p_ae int, p_pastdue text, p_recourse int)
RETURNS SETOF dbo.r_agingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_aging('invoice', false, p_asof, p_invno, p_po, p_elig, p_ae, p_pastdue, p_recourse, 0, 0) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getaragingreportforexport(p_asof timestamptz, p_invno text, p_po text, p_elig int, p_ae int, p_pastdue text, p_recourse int)
RETURNS SETOF dbo.r_agingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_aging('invoice', false, p_asof, p_invno, p_po, p_elig, p_ae, p_pastdue, p_recourse, 0, 0) $$;

-- invoice-date aging: the 6th argument ("InvoiceDate") carries the past-due band, then CustomerId and ClientId
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getinvoicedateagingclientdetail(p_asof timestamptz, p_invno text, p_po text, p_elig int, p_ae int, p_pastdue text, p_customer int, p_client int)
RETURNS SETOF dbo.r_agingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_aging('client', true, p_asof, p_invno, p_po, p_elig, p_ae, p_pastdue, -1, p_customer, p_client) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getinvoicedateagingcustomerdetail(p_asof timestamptz, p_invno text, p_po text, p_elig int, p_ae int, p_pastdue text, p_customer int, p_client int)
RETURNS SETOF dbo.r_agingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_aging('customer', true, p_asof, p_invno, p_po, p_elig, p_ae, p_pastdue, -1, p_customer, p_client) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getinvoicedateaginginvoicelist(p_asof timestamptz, p_invno text, p_po text, p_elig int, p_ae int, p_pastdue text, p_customer int, p_client int)
RETURNS SETOF dbo.r_agingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_aging('invoice', true, p_asof, p_invno, p_po, p_elig, p_ae, p_pastdue, -1, p_customer, p_client) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getinvoicedateagingreportforexport(p_asof timestamptz, p_invno text, p_po text, p_elig int, p_ae int, p_pastdue text, p_customer int, p_client int)
RETURNS SETOF dbo.r_agingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_aging('invoice', true, p_asof, p_invno, p_po, p_elig, p_ae, p_pastdue, -1, p_customer, p_client) $$;

-- ========== Customer aging: CustomerAgingListModel; p_level 'customer', 'client' (customer x client), 'invoice' ==========
-- SurchargeCustomerId: 1 = surcharge customers only, 0 = the others, -1 = all.
CREATE TYPE dbo.r_custagingrow AS ("ClientId" int, "CustomerId" int, "InvoiceId" int, "ClientName" text, "CustomerName" text,
    "Current_" numeric, "Days_1_30" numeric, "Days_31_60" numeric, "Days_61_90" numeric, "Days_91_120" numeric, "Days_above120" numeric,
    "Balance" numeric, "GrossAmount" numeric, "Discount" numeric, "NetAmount" numeric, "InvoiceNo" text, "AssignmentNumber" text,
    "PONumber" text, "InvoiceDate" timestamptz, "DueDate" timestamptz, "Status" text, "PastDue" int);
CREATE OR REPLACE FUNCTION dbo.r_custaging(p_level text, p_customer int, p_surcharge int, p_asof timestamptz, p_invno text, p_po text, p_pastdue text, p_recourse int)
RETURNS SETOF dbo.r_custagingrow LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN p_level <> 'customer' THEN min(r.client_id) END, r.customer_id, CASE WHEN p_level = 'invoice' THEN min(r.inv_id) END,
         CASE WHEN p_level <> 'customer' THEN min(r.client_name) END, min(r.customer_name),
         sum(dbo.r_b(r.days_due, 0, r.balance)), sum(dbo.r_b(r.days_due, 1, r.balance)), sum(dbo.r_b(r.days_due, 2, r.balance)),
         sum(dbo.r_b(r.days_due, 3, r.balance)), sum(dbo.r_b(r.days_due, 4, r.balance)), sum(dbo.r_b(r.days_due, 5, r.balance)),
         sum(r.balance), sum(r.gross), sum(r.discount), sum(r.gross - r.discount),
         min(r.invoice_no) FILTER (WHERE p_level = 'invoice'), min(r.assignment_no) FILTER (WHERE p_level = 'invoice'),
         min(r.po_number) FILTER (WHERE p_level = 'invoice'),
         CASE WHEN p_level = 'invoice' THEN min(r.invoice_date) ELSE min(r.asof) END, CASE WHEN p_level = 'invoice' THEN min(r.due_date) ELSE min(r.asof) END,
         CASE WHEN max(r.days_due) > 0 THEN 'Past Due' ELSE 'Current' END, greatest(max(r.days_due), 0)
  FROM dbo.r_inv(p_asof) r
  WHERE (coalesce(p_customer, 0) <= 0 OR r.customer_id = p_customer)
    AND (coalesce(p_surcharge, -1) NOT IN (0, 1) OR r.surcharge = (p_surcharge = 1))
    AND dbo.r_like(r.invoice_no, p_invno) AND dbo.r_like(r.po_number, p_po) AND dbo.r_pastdue(r.days_due, p_pastdue)
    AND (coalesce(p_recourse, -1) NOT IN (0, 1) OR r.recourse = p_recourse)
  GROUP BY r.customer_id, CASE WHEN p_level <> 'customer' THEN r.client_id END, CASE WHEN p_level = 'invoice' THEN r.inv_id END
  ORDER BY min(r.customer_name), min(r.client_name), min(r.invoice_no)
$$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getcustomeragingdetail(p_customer int, p_surcharge int, p_asof timestamptz, p_invno text, p_po text, p_pastdue text, p_recourse int)
RETURNS SETOF dbo.r_custagingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_custaging('customer', p_customer, p_surcharge, p_asof, p_invno, p_po, p_pastdue, p_recourse) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getcustomeragingclients(p_customer int, p_surcharge int, p_asof timestamptz, p_invno text, p_po text, p_pastdue text, p_recourse int)
RETURNS SETOF dbo.r_custagingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_custaging('client', p_customer, p_surcharge, p_asof, p_invno, p_po, p_pastdue, p_recourse) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getcustomeraginginvoices(p_customer int, p_surcharge int, p_asof timestamptz, p_invno text, p_po text, p_pastdue text, p_recourse int)
RETURNS SETOF dbo.r_custagingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_custaging('invoice', p_customer, p_surcharge, p_asof, p_invno, p_po, p_pastdue, p_recourse) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getcustomeragingforexport(p_customer int, p_surcharge int, p_asof timestamptz, p_invno text, p_po text, p_pastdue text, p_recourse int)
RETURNS SETOF dbo.r_custagingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_custaging('invoice', p_customer, p_surcharge, p_asof, p_invno, p_po, p_pastdue, p_recourse) $$;

-- ========== Transactions: the ledger rows with names and running balances ==========
CREATE TYPE dbo.r_txrow AS (id int, client_id int, client_name text, client_no text, participant_id int, participant_name text,
    subloan_id int, subloan_no text, subloan_type int, type_id int, type_name text, type_value text, assignment_no text,
    tx_date timestamptz, date_reversed timestamptz, collateral numeric, discounts numeric, fees numeric, collected numeric,
    advances numeric, writeoff numeric, total_collateral numeric, funds_employed numeric, total_reserves numeric,
    fee_type_id int, fee_type text, sub_type_id int, sub_type text, remittance text, notes text, is_archive boolean,
    recourse int, group_code int, acc_exec int, fee_key text);

-- Fee and sub type as each posting stores them: a loan adjustment (types 6, 13) keeps its adjustment type in FeeType and
-- its fee type in SubType; a funding (2, 9) keeps its GlobalEnums.ClientMaintenanceFeeType (wire, ACH, check) in FeeType.
CREATE OR REPLACE FUNCTION dbo.r_tx() RETURNS SETOF dbo.r_txrow LANGUAGE sql STABLE AS $$
  SELECT t."Id", t."ClientId", c."CompanyName"::text, m."ClientNo"::text, t."ParticipantId", p."ParticipantName"::text,
         t."SubLoanSetupId", s."SubLoanNo"::text, coalesce(t."SubLoanTypeId", s."SubLoanType"), t."TypeId", tt."TransactionTypeName"::text,
         coalesce(t."AssignmentNo"::text, t."TypeValue"::text), t."AssignmentNo"::text,
         coalesce(t."DateApproved", t."CreatedOn"), t."DateReversed",
         coalesce(t."CollateralAmount", 0), coalesce(t."Discounts", 0), coalesce(t."Fees", 0), coalesce(t."CollectedAmount", 0),
         coalesce(t."ClientAdvances", 0), coalesce(t."WriteOff", 0),
         sum(coalesce(t."CollateralAmount", 0)) OVER w,
         sum(coalesce(t."ClientAdvances", 0) + coalesce(t."Fees", 0) - coalesce(t."CollectedAmount", 0)) OVER w,
         sum(coalesce(t."CollateralAmount", 0) - coalesce(t."ClientAdvances", 0) - coalesce(t."Fees", 0) + coalesce(t."CollectedAmount", 0)) OVER w,
         CASE WHEN t."TypeId" IN (6, 13) THEN t."SubType" ELSE t."FeeType" END,
         CASE WHEN t."TypeId" IN (2, 9) THEN dbo.jalrinex_fundingfeetype(t."FeeType") ELSE coalesce(f."FeeTypeName", pf."FeeTypeName")::text END,
         CASE WHEN t."TypeId" IN (6, 13) THEN t."FeeType" ELSE t."SubType" END,
         CASE WHEN t."TypeId" IN (6, 13) THEN coalesce(a."AdjustmentTypeName", pa."ParticipantAdjustmentTypeName") ELSE lt."Type" END::text,
         t."RemittanceAdvice"::text, t."Notes"::text, t."IsArchive", coalesce(m."Recourse", 0), coalesce(m."GroupCode", 0), coalesce(m."AccExecutive", 0),
         CASE WHEN t."TypeId" IN (2, 9) AND t."FeeType" BETWEEN 1 AND 4 THEN 'achwirefee'
              ELSE lower(regexp_replace(coalesce(f."FeeTypeName", pf."FeeTypeName", ''), '[^A-Za-z]', '', 'g')) END
  FROM dbo."Transaction" t
  LEFT JOIN dbo."ClientDetail" c ON c."Id" = t."ClientId"
  LEFT JOIN LATERAL (SELECT * FROM dbo."MasterClientSetup" x WHERE x."ClientId" = t."ClientId" ORDER BY x."Id" DESC LIMIT 1) m ON true
  LEFT JOIN dbo."Participant" p ON p."Id" = t."ParticipantId"
  LEFT JOIN dbo."SubLoanSetup" s ON s."Id" = t."SubLoanSetupId"
  LEFT JOIN dbo."TransactionType" tt ON tt."Id" = t."TypeId"
  LEFT JOIN dbo."FeeType" f ON f."Id" = t."SubType" AND t."TypeId" = 6
  LEFT JOIN dbo."ParticipantFeeType" pf ON pf."Id" = t."SubType" AND t."TypeId" = 13
  LEFT JOIN dbo."AdjustmentType" a ON a."Id" = t."FeeType" AND t."TypeId" = 6
  LEFT JOIN dbo."ParticipantAdjustmentType" pa ON pa."Id" = t."FeeType" AND t."TypeId" = 13
  LEFT JOIN dbo."LoanType" lt ON lt."Id" = t."SubType"
  WHERE t."IsActive"
  WINDOW w AS (PARTITION BY t."ClientId", t."SubLoanSetupId", t."ParticipantId" ORDER BY coalesce(t."DateApproved", t."CreatedOn"), t."Id")
$$;

-- the transaction report filters (TransactionFilterModel; 0 / -1 = all; IncludeParticipants false leaves out participant rows)
CREATE OR REPLACE FUNCTION dbo.r_txfilter(p_client int, p_subloan int, p_type int, p_participant int, p_incpart boolean, p_fee int,
    p_sub int, p_archive boolean, p_assignment text, p_from numeric, p_to numeric, p_start timestamptz, p_end timestamptz,
    p_recourse int, p_group int) RETURNS SETOF dbo.r_txrow LANGUAGE sql STABLE AS $$
  SELECT * FROM dbo.r_tx() r
  WHERE (coalesce(p_client, 0) <= 0 OR r.client_id = p_client) AND (coalesce(p_subloan, 0) <= 0 OR r.subloan_id = p_subloan)
    AND (coalesce(p_type, 0) <= 0 OR r.type_id = p_type) AND (coalesce(p_participant, 0) <= 0 OR r.participant_id = p_participant)
    AND (coalesce(p_incpart, true) OR r.participant_id IS NULL) AND (coalesce(p_fee, 0) <= 0 OR r.fee_type_id = p_fee)
    AND (coalesce(p_sub, 0) <= 0 OR r.sub_type_id = p_sub) AND r.is_archive = coalesce(p_archive, false)
    AND dbo.r_like(r.assignment_no, p_assignment)
    AND (p_from IS NULL OR greatest(abs(r.collateral), abs(r.fees), abs(r.collected), abs(r.advances), abs(r.writeoff), abs(r.discounts)) >= p_from)
    AND (p_to IS NULL OR greatest(abs(r.collateral), abs(r.fees), abs(r.collected), abs(r.advances), abs(r.writeoff), abs(r.discounts)) <= p_to)
    AND (p_start IS NULL OR r.tx_date::date >= p_start::date) AND (p_end IS NULL OR r.tx_date::date <= p_end::date)
    AND (coalesce(p_recourse, -1) NOT IN (0, 1) OR r.recourse = p_recourse) AND (coalesce(p_group, -1) NOT IN (0, 1) OR r.group_code = p_group)
$$;

CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_gettransactionreport(p_client int, p_subloan int, p_type int, p_participant int, p_incpart boolean,
    p_fee int, p_sub int, p_archive boolean, p_assignment text, p_from numeric, p_to numeric, p_start timestamptz, p_end timestamptz,
    p_recourse int, p_group int)
RETURNS TABLE("Id" int, "ClientId" int, "IsArchive" boolean, "TransactionTypeId" int, "TransactionId" int, "ParticipantId" int,
    "SubLoanSetupId" int, "FeeTypeId" int, "SubTypeId" int, "TransactionDate" timestamptz, "DateReversed" timestamptz, "ClientName" text,
    "Type" text, "TransactionTypeValue" text, "ParticipantName" text, "SubLoanNo" text, "RemitanceAdvice" text, "Notes" text,
    "FeeType" text, "SubType" text, "CheckNo" text, "CollateralAmount" numeric, "Discount" numeric, "Fees" numeric,
    "CollectedAmount" numeric, "ClientAdvances" numeric, "WriteOff" numeric, "TotalCollateral" numeric, "FundsEmployed" numeric,
    "TotalReserves" numeric)
LANGUAGE sql STABLE AS $$
  SELECT r.id, coalesce(r.client_id, 0), r.is_archive, r.type_id, r.id, r.participant_id, r.subloan_id, r.fee_type_id, r.sub_type_id,
         r.tx_date, r.date_reversed, r.client_name, r.type_name, r.type_value, r.participant_name, r.subloan_no, r.remittance, r.notes,
         r.fee_type, r.sub_type, NULL::text, r.collateral, r.discounts, r.fees, r.collected, r.advances, r.writeoff,
         r.total_collateral, r.funds_employed, r.total_reserves
  FROM dbo.r_txfilter(p_client, p_subloan, p_type, p_participant, p_incpart, p_fee, p_sub, p_archive, p_assignment, p_from, p_to,
                      p_start, p_end, p_recourse, p_group) r
  ORDER BY r.client_name, r.subloan_no, r.tx_date, r.id
$$;

CREATE OR REPLACE FUNCTION dbo.r_money(v numeric) RETURNS text LANGUAGE sql IMMUTABLE AS
$$ SELECT CASE WHEN v < 0 THEN '(' || to_char(abs(v), 'FM$999,999,999,990.00') || ')' ELSE to_char(coalesce(v, 0), 'FM$999,999,999,990.00') END $$;

CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_gettransactionexportreport(p_client int, p_subloan int, p_type int, p_participant int, p_incpart boolean,
    p_fee int, p_sub int, p_archive boolean, p_assignment text, p_from numeric, p_to numeric, p_start timestamptz, p_end timestamptz,
    p_recourse int, p_group int)
RETURNS TABLE("TransactionDate" text, "ClientName" text, "ParticipantName" text, "SubLoanNo" text, "Type" text, "TransactionTypeValue" text,
    "RemitanceAdvice" text, "FeeType" text, "SubType" text, "CollateralAmount" text, "Discount" text, "Fees" text, "CollectedAmount" text,
    "ClientAdvances" text, "WriteOff" text, "TotalCollateral" text, "FundsEmployed" text, "TotalReserves" text)
LANGUAGE sql STABLE AS $$
  SELECT to_char(r."TransactionDate", 'MM/DD/YYYY'), r."ClientName", r."ParticipantName", r."SubLoanNo", r."Type", r."TransactionTypeValue",
         r."RemitanceAdvice", r."FeeType", r."SubType", dbo.r_money(r."CollateralAmount"), dbo.r_money(r."Discount"), dbo.r_money(r."Fees"),
         dbo.r_money(r."CollectedAmount"), dbo.r_money(r."ClientAdvances"), dbo.r_money(r."WriteOff"), dbo.r_money(r."TotalCollateral"),
         dbo.r_money(r."FundsEmployed"), dbo.r_money(r."TotalReserves")
  FROM dbo.jalrinex_sp_gettransactionreport(p_client, p_subloan, p_type, p_participant, p_incpart, p_fee, p_sub, p_archive, p_assignment,
       p_from, p_to, p_start, p_end, p_recourse, p_group) r
$$;

-- fee types of a transaction type (participant types use ParticipantFeeType); sub types are the loan types
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getfeetypelist(p_type int) RETURNS TABLE(value text, text text, subloan text) LANGUAGE sql STABLE AS $$
  SELECT f."Id"::text, f."FeeTypeName"::text, NULL::text FROM dbo."FeeType" f
   WHERE f."IsActive" AND coalesce((SELECT tt."IsClient" FROM dbo."TransactionType" tt WHERE tt."Id" = p_type), true)
  UNION ALL
  SELECT f."Id"::text, f."FeeTypeName"::text, NULL::text FROM dbo."ParticipantFeeType" f
   WHERE f."IsActive" AND NOT coalesce((SELECT tt."IsClient" FROM dbo."TransactionType" tt WHERE tt."Id" = p_type), true)
  ORDER BY 2
$$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getsubtypelist(p_type int) RETURNS TABLE(value text, text text, subloan text) LANGUAGE sql STABLE AS $$
  SELECT l."Id"::text, l."Type"::text, l."SubLoanNumber"::text FROM dbo."LoanType" l WHERE l."IsActive" = 1 ORDER BY l."Id"
$$;

-- Reversal: the original gets DateReversed and the notes, and a negated copy is posted, so the balances net to zero.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_reversetransaction(p_id int, p_by int, p_notes text, p_message text)
RETURNS TABLE(message text) LANGUAGE plpgsql AS $$
DECLARE t dbo."Transaction"%ROWTYPE;
BEGIN
  SELECT * INTO t FROM dbo."Transaction" x WHERE x."Id" = p_id AND x."IsActive";
  IF NOT FOUND THEN message := 'Error: transaction not found'; RETURN NEXT; RETURN; END IF;
  IF t."DateReversed" IS NOT NULL THEN message := 'Error: transaction is already reversed'; RETURN NEXT; RETURN; END IF;
  UPDATE dbo."Transaction" SET "DateReversed" = now(), "ReversalNotes" = p_notes, "ModifiedBy" = p_by, "ModifiedOn" = now() WHERE "Id" = p_id;
  INSERT INTO dbo."Transaction" ("TypeId", "TypeValue", "ClientId", "ParticipantId", "SubLoanTypeId", "SubLoanSetupId", "AssignmentNo",
      "CollateralAmount", "Discounts", "Fees", "CollectedAmount", "ClientAdvances", "WriteOff", "TotalReserves", "ReversalNotes",
      "RemittanceAdvice", "FeeType", "SubType", "IsArchive", "IsActive", "IsJobEntry", "DateApproved", "DateReversed", "Notes", "CreatedBy", "CreatedOn")
  VALUES (t."TypeId", t."TypeValue", t."ClientId", t."ParticipantId", t."SubLoanTypeId", t."SubLoanSetupId", t."AssignmentNo",
      -t."CollateralAmount", -t."Discounts", -t."Fees", -t."CollectedAmount", -t."ClientAdvances", -t."WriteOff", -t."TotalReserves", p_notes,
      t."RemittanceAdvice", t."FeeType", t."SubType", false, true, false, now(), now(), 'Reversal of transaction ' || p_id, p_by, now());
  message := 'Transaction Reversed Successfully'; RETURN NEXT;
END $$;

-- Transaction summary (by sub-loan) and client transaction details (by sub-loan and month): fees split by fee-type name
CREATE TYPE dbo.r_txsumrow AS ("Id" int, "ClientId" int, "ParticipantId" int, "SubLoanSetupId" int, "TransactionDate" timestamptz,
    "ClientName" text, "SubLoanNo" text, "CollateralAmount" numeric, "Discounts" numeric, "ACHorWireFees" numeric, "AnnualFees" numeric,
    "AuditFees" numeric, "AverageInvoiceSurcharge" numeric, "BankFees" numeric, "CollateralManagementFee" numeric, "CustomerSurcharge" numeric,
    "DueDiligienceFees" numeric, "FactoringCharge" numeric, "FactoringCommision" numeric, "Interest" numeric, "LegalFees" numeric,
    "OtherMiscellaneous" numeric, "OverAdvanceFees" numeric, "POFinanceFees" numeric, "UnusedLineFees" numeric, "Recovery" numeric,
    "CollectedAmount" numeric, "ClientAdvances" numeric, "WriteOff" numeric, "Assignment" numeric, "MaturityPayment" numeric,
    "ContingentLiabilityFees" numeric, "AmendmentFacilityFees" numeric, "MonitoringFees" numeric, "ServiceFee" numeric,
    "ExcessTermFees" numeric, "ShippingPostageFees" numeric, "TotalFees" numeric, "MonthEnd" text);
CREATE OR REPLACE FUNCTION dbo.r_txsum(p_bymonth boolean, p_client int, p_participant int, p_subloan int, p_incpart boolean,
    p_start timestamptz, p_end timestamptz, p_subloantype int, p_recourse int, p_group int)
RETURNS SETOF dbo.r_txsumrow LANGUAGE sql STABLE AS $$
  WITH r AS (SELECT r.*, CASE WHEN p_bymonth THEN (date_trunc('month', r.tx_date) + interval '1 month - 1 day')::date END AS me
             FROM dbo.r_txfilter(p_client, p_subloan, 0, p_participant, p_incpart, 0, 0, false, '', NULL, NULL, p_start, p_end, p_recourse, p_group) r
             WHERE coalesce(p_subloantype, 0) <= 0 OR r.subloan_type = p_subloantype)
  SELECT (row_number() OVER (ORDER BY min(r.client_name), min(r.subloan_no), r.me))::int, r.client_id, min(r.participant_id), r.subloan_id,
         max(r.tx_date), min(r.client_name), min(r.subloan_no), coalesce(sum(r.collateral) FILTER (WHERE r.type_id <> 1), 0), sum(r.discounts),
         coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'achwirefee'), 0), coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'annualfees'), 0),
         coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'auditfees'), 0), coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'averageinvoicesurcharge'), 0),
         coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'bankfees'), 0), coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'collateralmanagementfee'), 0),
         coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'customersurcharge'), 0), coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'duediligiencefees'), 0),
         coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'factoringcharge'), 0), coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'factoringcommision'), 0),
         coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'interest'), 0), coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'legalfees'), 0),
         coalesce(sum(r.fees) FILTER (WHERE r.fee_key NOT IN ('achwirefee', 'annualfees', 'auditfees', 'averageinvoicesurcharge', 'bankfees',
             'collateralmanagementfee', 'customersurcharge', 'duediligiencefees', 'factoringcharge', 'factoringcommision', 'interest', 'legalfees',
             'overadvancefee', 'pofinancefees', 'unusedlinefees', 'contingentliabilityfees', 'amendmentfacilityfees', 'monitoringfees',
             'servicefee', 'excesstermfees', 'shippingpostagefees')), 0),
         coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'overadvancefee'), 0), coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'pofinancefees'), 0),
         coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'unusedlinefees'), 0), 0::numeric,
         sum(r.collected), sum(r.advances), sum(r.writeoff), coalesce(sum(r.collateral) FILTER (WHERE r.type_id = 1), 0),
         coalesce(sum(r.collected) FILTER (WHERE r.type_id = 16), 0),
         coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'contingentliabilityfees'), 0), coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'amendmentfacilityfees'), 0),
         coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'monitoringfees'), 0), coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'servicefee'), 0),
         coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'excesstermfees'), 0), coalesce(sum(r.fees) FILTER (WHERE r.fee_key = 'shippingpostagefees'), 0),
         sum(r.fees), to_char(r.me, 'MM/DD/YYYY')
  FROM r GROUP BY r.client_id, r.subloan_id, r.me
$$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_gettransactionsummary(p_client int, p_participant int, p_subloan int, p_incpart boolean,
    p_start timestamptz, p_end timestamptz, p_subloantype int, p_recourse int, p_group int)
RETURNS SETOF dbo.r_txsumrow LANGUAGE sql STABLE AS $$
  SELECT * FROM dbo.r_txsum(false, p_client, p_participant, p_subloan, p_incpart, p_start, p_end, p_subloantype, p_recourse, p_group) ORDER BY 1
$$;
-- MonthEnd (one month end) or MonthEndRange..MonthEndTo narrow the months; else StartDate..EndDate. One parent row per
-- sub-loan over the whole period (IsParent, the summary), then its month rows (the details).
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getclientdetailstransaction(p_client int, p_participant int, p_subloan int, p_incpart boolean,
    p_start timestamptz, p_end timestamptz, p_subloantype int, p_recourse int, p_group int, p_monthend timestamptz, p_range timestamptz, p_to timestamptz)
RETURNS TABLE("Id" int, "ClientId" int, "ParticipantId" int, "SubLoanSetupId" int, "TransactionDate" text, "ClientName" text, "SubLoanNo" text,
    "CollateralAmount" numeric, "Discounts" numeric, "ACHorWireFees" numeric, "AnnualFees" numeric, "AuditFees" numeric,
    "AverageInvoiceSurcharge" numeric, "BankFees" numeric, "CollateralManagementFee" numeric, "CustomerSurcharge" numeric,
    "DueDiligienceFees" numeric, "FactoringCharge" numeric, "FactoringCommision" numeric, "Interest" numeric, "LegalFees" numeric,
    "OtherMiscellaneous" numeric, "OverAdvanceFees" numeric, "POFinanceFees" numeric, "UnusedLineFees" numeric, "Recovery" numeric,
    "CollectedAmount" numeric, "ClientAdvances" numeric, "WriteOff" numeric, "Assignment" numeric, "MaturityPayment" numeric,
    "ContingentLiabilityFees" numeric, "AmendmentFacilityFees" numeric, "MonitoringFees" numeric, "ServiceFee" numeric,
    "ExcessTermFees" numeric, "ShippingPostageFees" numeric, "TotalFees" numeric, "IsParent" boolean, "MonthEnd" text)
LANGUAGE sql STABLE AS $$
  WITH p AS (SELECT coalesce(date_trunc('month', p_monthend), date_trunc('month', p_range), p_start) AS s,
                    coalesce(date_trunc('month', p_monthend) + interval '1 month - 1 day', date_trunc('month', p_to) + interval '1 month - 1 day', p_end) AS e),
       x AS (SELECT t.*, true AS parent FROM p, dbo.r_txsum(false, p_client, p_participant, p_subloan, p_incpart, p.s, p.e, p_subloantype, p_recourse, p_group) t
             UNION ALL
             SELECT t.*, false FROM p, dbo.r_txsum(true, p_client, p_participant, p_subloan, p_incpart, p.s, p.e, p_subloantype, p_recourse, p_group) t)
  SELECT (row_number() OVER (ORDER BY x."ClientName", x."SubLoanNo", x.parent DESC, x."MonthEnd"))::int, x."ClientId", x."ParticipantId",
         x."SubLoanSetupId", to_char(x."TransactionDate", 'MM/DD/YYYY'), x."ClientName", x."SubLoanNo",
         coalesce(x."CollateralAmount", 0), x."Discounts", x."ACHorWireFees", x."AnnualFees", x."AuditFees", x."AverageInvoiceSurcharge", x."BankFees",
         x."CollateralManagementFee", x."CustomerSurcharge", x."DueDiligienceFees", x."FactoringCharge", x."FactoringCommision", x."Interest",
         x."LegalFees", x."OtherMiscellaneous", x."OverAdvanceFees", x."POFinanceFees", x."UnusedLineFees", x."Recovery", x."CollectedAmount",
         x."ClientAdvances", x."WriteOff", x."Assignment", x."MaturityPayment", x."ContingentLiabilityFees", x."AmendmentFacilityFees",
         x."MonitoringFees", x."ServiceFee", x."ExcessTermFees", x."ShippingPostageFees", x."TotalFees", x.parent, x."MonthEnd"
  FROM x
  ORDER BY 1
$$;

-- ========== Loan ledger: one row per day of the sub-loan's transactions ==========
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getloanledgerreport(p_client int, p_subloan int, p_incpart boolean, p_start timestamptz, p_end timestamptz,
    p_subloantype int, p_recourse int)
RETURNS TABLE("Id" int, "LedgerDate" timestamptz, "Sales" numeric, "CashReceipts" numeric, "Discounts" numeric, "ChargeBackDilutive" numeric,
    "ChargeBackNonDilutive" numeric, "Advances" numeric, "NetCollections" numeric, "Fees" numeric, "WriteOff" numeric,
    "TotalCollateral" numeric, "FundsEmployed" numeric, "Reserves" numeric)
LANGUAGE sql STABLE AS $$
  WITH r AS (SELECT * FROM dbo.r_txfilter(p_client, p_subloan, 0, 0, p_incpart, 0, 0, false, '', NULL, NULL, NULL, p_end, p_recourse, -1) r
             WHERE coalesce(p_subloantype, 0) <= 0 OR r.subloan_type = p_subloantype),
       d AS (SELECT r.tx_date::date AS day,
                sum(r.collateral) FILTER (WHERE r.type_id = 1) AS sales, sum(r.collected) AS receipts, sum(r.discounts) AS disc,
                sum(r.collateral) FILTER (WHERE r.type_id = 10) AS cbd, sum(r.collateral) FILTER (WHERE r.type_id = 11) AS cbn,
                sum(r.advances) AS adv, sum(r.collected - r.discounts) AS net, sum(r.fees) AS fees, sum(r.writeoff) AS wo,
                sum(r.collateral) AS dcol, sum(r.advances + r.fees - r.collected) AS dfe
             FROM r GROUP BY 1),
       b AS (SELECT d.*, sum(d.dcol) OVER (ORDER BY d.day) AS tc, sum(d.dfe) OVER (ORDER BY d.day) AS fe FROM d)
  SELECT (row_number() OVER (ORDER BY b.day))::int, b.day::timestamptz, coalesce(b.sales, 0), b.receipts, b.disc, coalesce(b.cbd, 0),
         coalesce(b.cbn, 0), b.adv, b.net, b.fees, b.wo, b.tc, b.fe, b.tc - b.fe
  FROM b WHERE p_start IS NULL OR b.day >= p_start::date ORDER BY b.day
$$;

-- ========== Client sub-loan status as of a date ==========
-- Collateral of a receivable sub-loan is its client's open receivables; of any other sub-loan the ledger's collateral.
-- Loan balance = funds employed from the ledger; availability = net (eligible) collateral x advance rate % - loan balance.
-- Month-to-date figures run from the first of the as-of month.
CREATE TYPE dbo.r_statusrow AS (client_id int, client_name text, client_no text, subloan_id int, subloan_no text, loan_type_id int,
    loan_type text, participant_id int, participant_name text, acc_exec int, acc_exec_name text, recourse int, group_code int,
    credit_limit numeric, advance_rate numeric, gross numeric, ineligible numeric, loan_balance numeric, estimated_fee numeric,
    sales_mtd numeric, collections_mtd numeric, chargeback_mtd numeric, fees_mtd numeric, advances_mtd numeric, asof timestamptz);
-- loan_balance is not dbo.jalrinex_fn_subloanbalance (120): WriteOff left out, archived and participant rows in, by day.
CREATE OR REPLACE FUNCTION dbo.r_status(p_asof timestamptz) RETURNS SETOF dbo.r_statusrow LANGUAGE sql STABLE AS $$
  WITH tx AS (SELECT * FROM dbo.r_tx() r WHERE r.tx_date::date <= dbo.r_day(p_asof)),
       ar AS (SELECT client_id, sum(balance) AS gross, coalesce(sum(balance) FILTER (WHERE NOT is_eligible), 0) AS inel
              FROM dbo.r_inv(p_asof) GROUP BY client_id)
  SELECT s."ClientId", c."CompanyName"::text, m."ClientNo"::text, s."Id", s."SubLoanNo"::text, s."SubLoanType", lt."Type"::text,
         s."ParticipantId", p."ParticipantName"::text, coalesce(m."AccExecutive", 0), u."Name"::text, coalesce(m."Recourse", 0),
         m."GroupCode", coalesce(s."LineCreditLimit", 0), coalesce(s."AdvanceRate", m."AdvanceRate", 0),
         CASE WHEN s."SubLoanType" = 1 THEN coalesce(ar.gross, 0)
              ELSE coalesce((SELECT sum(t.collateral) FROM tx t WHERE t.subloan_id = s."Id"), 0) END,
         CASE WHEN s."SubLoanType" = 1 THEN coalesce(ar.inel, 0) ELSE 0 END,
         coalesce((SELECT sum(t.advances + t.fees - t.collected) FROM tx t WHERE t.subloan_id = s."Id"), 0),
         coalesce((SELECT e."EstimatedFee" FROM dbo."ClientEstimatedFee" e WHERE e."SubLoanSetupId" = s."Id"
                   AND e."EstimatedFeeDate"::date <= dbo.r_day(p_asof) ORDER BY e."EstimatedFeeDate" DESC, e."Id" DESC LIMIT 1), 0),
         coalesce(mtd.sales, 0), coalesce(mtd.coll, 0), coalesce(mtd.cb, 0), coalesce(mtd.fees, 0), coalesce(mtd.adv, 0),
         coalesce(p_asof, date_trunc('day', now()))
  FROM dbo."SubLoanSetup" s
  JOIN dbo."ClientDetail" c ON c."Id" = s."ClientId" AND c."IsActive"
  LEFT JOIN LATERAL (SELECT * FROM dbo."MasterClientSetup" x WHERE x."ClientId" = s."ClientId" ORDER BY x."Id" DESC LIMIT 1) m ON true
  LEFT JOIN dbo."LoanType" lt ON lt."Id" = s."SubLoanType"
  LEFT JOIN dbo."Participant" p ON p."Id" = s."ParticipantId"
  LEFT JOIN dbo."AccountExecutive" ae ON ae."Id" = m."AccExecutive"
  LEFT JOIN dbo."User" u ON u."Id" = ae."UserId"
  LEFT JOIN ar ON ar.client_id = s."ClientId" AND s."SubLoanType" = 1
  LEFT JOIN LATERAL (SELECT sum(t.collateral) FILTER (WHERE t.type_id = 1) AS sales, sum(t.collected) AS coll,
                            sum(t.collateral) FILTER (WHERE t.type_id IN (10, 11)) AS cb, sum(t.fees) AS fees, sum(t.advances) AS adv
                     FROM tx t WHERE t.subloan_id = s."Id" AND t.tx_date::date >= date_trunc('month', dbo.r_day(p_asof))::date) mtd ON true
  WHERE s."IsActive"
$$;

-- ========== Availability: AvailabilityReportListModel; summary per client, detail per sub-loan ==========
CREATE TYPE dbo.r_availrow AS ("ClientId" int, "ClientName" text, "SubLoanNo" text, "SubLoanSetupId" int, "AccountExecutive" int,
    "Date" timestamptz, "Sales" numeric, "GrossCollections" numeric, "Chargebacks" numeric, "CollateralBalance" numeric,
    "InEligibleCollateral" numeric, "EligibleCollateral" numeric, "AdvanceRate" numeric, "MaximumFundsEmployed" numeric,
    "AdvancesAndFees" numeric, "NetCollections" numeric, "FundsEmployed" numeric, "AvailabilityOrOverAdvance" numeric, "OverAdvanceFee" numeric);
CREATE OR REPLACE FUNCTION dbo.r_avail(p_detail boolean, p_client int, p_subloan int, p_asof timestamptz, p_ae int)
RETURNS SETOF dbo.r_availrow LANGUAGE sql STABLE AS $$
  SELECT s.client_id, min(s.client_name), CASE WHEN p_detail THEN min(s.subloan_no) END, CASE WHEN p_detail THEN min(s.subloan_id) ELSE 0 END,
         min(s.acc_exec), min(s.asof), sum(s.sales_mtd), sum(s.collections_mtd), sum(s.chargeback_mtd), sum(s.gross), sum(s.ineligible),
         sum(s.gross - s.ineligible), CASE WHEN p_detail THEN min(s.advance_rate) ELSE max(s.advance_rate) END,
         round(sum((s.gross - s.ineligible) * s.advance_rate / 100), 2), sum(s.advances_mtd + s.fees_mtd), sum(s.collections_mtd),
         sum(s.loan_balance), round(sum((s.gross - s.ineligible) * s.advance_rate / 100), 2) - sum(s.loan_balance), 0::numeric
  FROM dbo.r_status(p_asof) s
  WHERE (coalesce(p_client, 0) <= 0 OR s.client_id = p_client) AND (coalesce(p_subloan, 0) <= 0 OR s.subloan_id = p_subloan)
    AND (coalesce(p_ae, 0) <= 0 OR s.acc_exec = p_ae)
  GROUP BY s.client_id, CASE WHEN p_detail THEN s.subloan_id END ORDER BY 2, 3
$$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getavailabilityreport(p_client int, p_subloan int, p_asof timestamptz, p_ae int)
RETURNS SETOF dbo.r_availrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_avail(false, p_client, p_subloan, p_asof, p_ae) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getavailabilityreportdetail(p_client int, p_subloan int, p_asof timestamptz, p_ae int)
RETURNS SETOF dbo.r_availrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_avail(true, p_client, p_subloan, p_asof, p_ae) $$;

-- ========== Management dashboard: one row per sub-loan; ClientAgingSummaryModel per client ==========
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getmanagementdashboard(p_asof timestamptz)
RETURNS TABLE("ClientId" int, "ParticipantId" int, "AccountExeId" int, "LoanTypeId" int, "Recourse" int, "ClientName" text,
    "ParticipantName" text, "LoanType" text, "CreditLimit" numeric, "GrossCollateral" numeric, "Ineligibles" numeric,
    "IneligiblePercent" numeric, "NetCollateral" numeric, "LoanBalance" numeric, "AdvanceRate" numeric, "EstimatedFees" numeric,
    "Availability" numeric, "SalesMTD" numeric, "NetCollectionsMTD" numeric, "ChargeBackMTD" numeric, "FeesMTD" numeric,
    "LedgerDebt" numeric, "ContingentLiability" numeric, "RecourseNonRecourse" text, "ClientRisk" numeric, "AccountExecutive" text,
    "GroupCode" int)
LANGUAGE sql STABLE AS $$
  SELECT s.client_id, coalesce(s.participant_id, 0), s.acc_exec, s.loan_type_id, s.recourse, s.client_name, s.participant_name, s.loan_type,
         s.credit_limit, s.gross, s.ineligible, CASE WHEN s.gross <> 0 THEN round(s.ineligible * 100 / s.gross, 2) ELSE 0 END,
         s.gross - s.ineligible, s.loan_balance, s.advance_rate, s.estimated_fee,
         round((s.gross - s.ineligible) * s.advance_rate / 100, 2) - s.loan_balance, s.sales_mtd, s.collections_mtd, s.chargeback_mtd, s.fees_mtd,
         0::numeric, coalesce((SELECT sum(l."LiabilityAmount") FROM dbo."ContingentLiability" l JOIN dbo."ClientMaintenance" cm ON cm."Id" = l."MaintenanceId"
                   WHERE cm."ClientId" = s.client_id AND l."IsActive" AND s.loan_type_id = 1), 0),
         CASE WHEN s.recourse = 1 THEN 'Recourse' ELSE 'Non-Recourse' END, s.loan_balance + s.estimated_fee, s.acc_exec_name, s.group_code
  FROM dbo.r_status(p_asof) s ORDER BY s.client_name, s.loan_type_id
$$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getreceivableclientagingdetail(p_client int, p_asof timestamptz)
RETURNS TABLE("ClientId" int, "TotalReceivables" numeric, "Discounts" numeric, "NetReceivables" numeric, "Current_" numeric,
    "Days_1_30" numeric, "Days_31_60" numeric, "Days_61_90" numeric, "Days_91_120" numeric, "Days_Above120" numeric)
LANGUAGE sql STABLE AS $$
  SELECT r.client_id, sum(r.balance), sum(r.discount), sum(r.balance - r.discount),
         sum(dbo.r_b(r.days_due, 0, r.balance)), sum(dbo.r_b(r.days_due, 1, r.balance)), sum(dbo.r_b(r.days_due, 2, r.balance)),
         sum(dbo.r_b(r.days_due, 3, r.balance)), sum(dbo.r_b(r.days_due, 4, r.balance)), sum(dbo.r_b(r.days_due, 5, r.balance))
  FROM dbo.r_inv(p_asof) r WHERE coalesce(p_client, 0) <= 0 OR r.client_id = p_client GROUP BY r.client_id
$$;

-- ========== ERS T01: the transactions of the day (IsDailyClientReport) or of the month to that day ==========
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_geters_t01report(p_start timestamptz, p_daily boolean)
RETURNS TABLE("Id" int, "TransactionDate" timestamptz, "ClientNo" text, "ClientName" text, "ParticipantName" text, "SubLoanNo" text,
    "Type" text, "TransactionTypeValue" text, "CollateralAmount" numeric, "Discount" numeric, "Fees" numeric, "CollectedAmount" numeric,
    "ClientAdvances" numeric, "WriteOff" numeric, "TotalCollateral" numeric, "FundsEmployed" numeric, "TotalReserves" numeric,
    "RemitanceAdvice" text, "FeeType" text, "SubType" text)
LANGUAGE sql STABLE AS $$
  SELECT r.id, r.tx_date, r.client_no, r.client_name, r.participant_name, r.subloan_no, r.type_name, r.type_value, r.collateral, r.discounts,
         r.fees, r.collected, r.advances, r.writeoff, r.total_collateral, r.funds_employed, r.total_reserves, r.remittance, r.fee_type, r.sub_type
  FROM dbo.r_tx() r
  WHERE r.tx_date::date <= dbo.r_day(p_start)
    AND r.tx_date::date >= CASE WHEN coalesce(p_daily, false) THEN dbo.r_day(p_start) ELSE date_trunc('month', dbo.r_day(p_start))::date END
  ORDER BY r.client_name, r.subloan_no, r.tx_date, r.id
$$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_geters_t01exportreport(p_start timestamptz, p_daily boolean)
RETURNS TABLE("TransactionDate" text, "ClientNo" text, "ClientName" text, "ParticipantName" text, "SubLoanNo" text, "Type" text,
    "TransactionTypeValue" text, "CollateralAmount" text, "Discount" text, "Fees" text, "CollectedAmount" text, "ClientAdvances" text,
    "WriteOff" text, "TotalCollateral" text, "FundsEmployed" text, "TotalReserves" text, "FeeType" text, "SubType" text)
LANGUAGE sql STABLE AS $$
  SELECT to_char(r."TransactionDate", 'MM/DD/YYYY'), r."ClientNo", r."ClientName", r."ParticipantName", r."SubLoanNo", r."Type",
         r."TransactionTypeValue", dbo.r_money(r."CollateralAmount"), dbo.r_money(r."Discount"), dbo.r_money(r."Fees"),
         dbo.r_money(r."CollectedAmount"), dbo.r_money(r."ClientAdvances"), dbo.r_money(r."WriteOff"), dbo.r_money(r."TotalCollateral"),
         dbo.r_money(r."FundsEmployed"), dbo.r_money(r."TotalReserves"), r."FeeType", r."SubType"
  FROM dbo.jalrinex_sp_geters_t01report(p_start, p_daily) r
$$;

-- ========== ERS C01: each sub-loan's status with its open invoices (receivable sub-loans), aged by due date ==========
CREATE TYPE dbo.r_c01row AS ("ClientId" int, "ParticipantId" int, "AccountExeId" int, "LoanTypeId" int, "Recourse" int, "ClientName" text,
    "ClientNo" text, "ParticipantName" text, "LoanType" text, "SubLoanSetupId" int, "SubLoanNo" text, "CreditLimit" numeric,
    "GrossCollateral" numeric, "Ineligibles" numeric, "IneligiblePercent" numeric, "NetCollateral" numeric, "LoanBalance" numeric,
    "AdvanceRate" numeric, "EstimatedFees" numeric, "GrossAvailability" numeric, "Availability" numeric, "SalesMTD" numeric,
    "NetCollectionsMTD" numeric, "ChargeBackMTD" numeric, "FeesMTD" numeric, "LedgerDebt" numeric, "ContingentLiability" numeric,
    "RecourseNonRecourse" text, "ClientRisk" numeric, "Nonborrower" text, "AccountExecutive" text, "OnAccountCash" numeric,
    "CustomerId" int, "CustomerName" text, "CustClientCode" text, "RefactoredCustomerNo" text, "InvoiceNo" text,
    "InvoiceDate" timestamptz, "InvoiceDueDate" timestamptz, "GrossAmount" numeric, "NetAmount" numeric, "DiscountAmount" numeric,
    "Current_" numeric, "Days_1_30" numeric, "Days_31_60" numeric, "Days_61_90" numeric, "Days_91_120" numeric, "Days_Above120" numeric);
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getersc01report(p_date timestamptz) RETURNS SETOF dbo.r_c01row LANGUAGE sql STABLE AS $$
  SELECT s.client_id, s.participant_id, s.acc_exec, s.loan_type_id, s.recourse, s.client_name, s.client_no, s.participant_name, s.loan_type,
         s.subloan_id, s.subloan_no, s.credit_limit, s.gross, s.ineligible,
         CASE WHEN s.gross <> 0 THEN round(s.ineligible * 100 / s.gross, 2) ELSE 0 END, s.gross - s.ineligible, s.loan_balance,
         s.advance_rate, s.estimated_fee, round((s.gross - s.ineligible) * s.advance_rate / 100, 2),
         round((s.gross - s.ineligible) * s.advance_rate / 100, 2) - s.loan_balance, s.sales_mtd, s.collections_mtd, s.chargeback_mtd, s.fees_mtd,
         0::numeric, 0::numeric, CASE WHEN s.recourse = 1 THEN 'Recourse' ELSE 'Non-Recourse' END, s.loan_balance + s.estimated_fee,
         CASE WHEN s.loan_balance > 0 THEN 'No' ELSE 'Yes' END, s.acc_exec_name, 0::numeric,
         i.customer_id, i.customer_name, cr."CustClientCode"::text, cci."RefactoredCustomerNo"::text, i.invoice_no, i.invoice_date, i.due_date,
         i.gross, i.balance - i.discount, i.discount,
         dbo.r_b(i.days_due, 0, i.balance), dbo.r_b(i.days_due, 1, i.balance), dbo.r_b(i.days_due, 2, i.balance),
         dbo.r_b(i.days_due, 3, i.balance), dbo.r_b(i.days_due, 4, i.balance), dbo.r_b(i.days_due, 5, i.balance)
  FROM dbo.r_status(p_date) s
  LEFT JOIN dbo.r_inv(p_date) i ON i.client_id = s.client_id AND s.loan_type_id = 1
  LEFT JOIN LATERAL (SELECT x."CustClientCode" FROM dbo."CustomerClientRelationship" x WHERE x."ClientId" = i.client_id AND x."CustomerId" = i.customer_id
                     ORDER BY x."Id" DESC LIMIT 1) cr ON true
  LEFT JOIN LATERAL (SELECT x."RefactoredCustomerNo" FROM dbo."CustomerCreditInsurance" x WHERE x."CustomerId" = i.customer_id ORDER BY x."Id" DESC LIMIT 1) cci ON true
  ORDER BY s.client_name, s.subloan_no, i.customer_name, i.invoice_no
$$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getersc01exportreport(p_date timestamptz)
RETURNS TABLE("ClientName" text, "ClientNo" text, "SubLoanNo" text, "CreditLimit" text, "GrossCollateral" text, "Ineligibles" text,
    "IneligiblePercent" numeric, "NetCollateral" text, "LoanBalance" text, "AdvanceRate" text, "EstimatedFees" text, "GrossAvailability" text,
    "Availability" text, "SalesMTD" text, "NetCollectionsMTD" text, "LedgerDebt" text, "ContingentLiability" text, "OnAccountCash" text,
    "ClientRisk" text, "Nonborrower" text, "CustomerName" text, "CustClientCode" text, "RefactoredCustomerNo" text, "InvoiceNo" text,
    "InvoiceDate" text, "InvoiceDueDate" text, "GrossAmount" text, "NetAmount" text, "DiscountAmount" text, "Current_" text,
    "Days_1_30" text, "Days_31_60" text, "Days_61_90" text, "Days_91_120" text, "Days_Above120" text)
LANGUAGE sql STABLE AS $$
  SELECT r."ClientName", r."ClientNo", r."SubLoanNo", dbo.r_money(r."CreditLimit"), dbo.r_money(r."GrossCollateral"), dbo.r_money(r."Ineligibles"),
         r."IneligiblePercent", dbo.r_money(r."NetCollateral"), dbo.r_money(r."LoanBalance"), to_char(r."AdvanceRate", 'FM990.00'),
         dbo.r_money(r."EstimatedFees"), dbo.r_money(r."GrossAvailability"), dbo.r_money(r."Availability"), dbo.r_money(r."SalesMTD"),
         dbo.r_money(r."NetCollectionsMTD"), dbo.r_money(r."LedgerDebt"), dbo.r_money(r."ContingentLiability"), dbo.r_money(r."OnAccountCash"),
         dbo.r_money(r."ClientRisk"), r."Nonborrower", r."CustomerName", r."CustClientCode", r."RefactoredCustomerNo", r."InvoiceNo",
         to_char(r."InvoiceDate", 'MM/DD/YYYY'), to_char(r."InvoiceDueDate", 'MM/DD/YYYY'),
         CASE WHEN r."InvoiceNo" IS NOT NULL THEN dbo.r_money(r."GrossAmount") END, CASE WHEN r."InvoiceNo" IS NOT NULL THEN dbo.r_money(r."NetAmount") END,
         CASE WHEN r."InvoiceNo" IS NOT NULL THEN dbo.r_money(r."DiscountAmount") END, CASE WHEN r."InvoiceNo" IS NOT NULL THEN dbo.r_money(r."Current_") END,
         CASE WHEN r."InvoiceNo" IS NOT NULL THEN dbo.r_money(r."Days_1_30") END, CASE WHEN r."InvoiceNo" IS NOT NULL THEN dbo.r_money(r."Days_31_60") END,
         CASE WHEN r."InvoiceNo" IS NOT NULL THEN dbo.r_money(r."Days_61_90") END, CASE WHEN r."InvoiceNo" IS NOT NULL THEN dbo.r_money(r."Days_91_120") END,
         CASE WHEN r."InvoiceNo" IS NOT NULL THEN dbo.r_money(r."Days_Above120") END
  FROM dbo.jalrinex_sp_getersc01report(p_date) r
$$;

-- ========== Open discount: open short-pay remainders (Invoice.IsOpenDiscount), aged by due date ==========
CREATE TYPE dbo.r_odrow AS ("CustomerId" int, "InvoiceId" int, "ClientId" int, "ClientName" text, "CustomerName" text, "InvoiceNo" text,
    "InvoiceDate" timestamptz, "DueDate" timestamptz, "Current_" numeric, "Days_1_30" numeric, "Days_31_60" numeric, "Days_61_90" numeric,
    "Days_91_120" numeric, "Days_above120" numeric, "Subtotal" numeric);
CREATE OR REPLACE FUNCTION dbo.r_opendiscount(p_level text, p_client int, p_customer int, p_ae int, p_invno text, p_date timestamptz)
RETURNS SETOF dbo.r_odrow LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN p_level <> 'client' THEN r.customer_id ELSE 0 END, coalesce(min(r.inv_id) FILTER (WHERE p_level = 'invoice'), 0), r.client_id,
         min(r.client_name), min(r.customer_name) FILTER (WHERE p_level <> 'client'), min(r.invoice_no) FILTER (WHERE p_level = 'invoice'),
         min(r.invoice_date) FILTER (WHERE p_level = 'invoice'), min(r.due_date) FILTER (WHERE p_level = 'invoice'),
         sum(dbo.r_b(r.days_due, 0, r.balance)), sum(dbo.r_b(r.days_due, 1, r.balance)), sum(dbo.r_b(r.days_due, 2, r.balance)),
         sum(dbo.r_b(r.days_due, 3, r.balance)), sum(dbo.r_b(r.days_due, 4, r.balance)), sum(dbo.r_b(r.days_due, 5, r.balance)), sum(r.balance)
  FROM dbo.r_inv(p_date) r
  WHERE r.open_discount AND (coalesce(p_client, 0) <= 0 OR r.client_id = p_client) AND (coalesce(p_customer, 0) <= 0 OR r.customer_id = p_customer)
    AND (coalesce(p_ae, 0) <= 0 OR r.acc_exec = p_ae) AND dbo.r_like(r.invoice_no, p_invno)
  GROUP BY r.client_id, CASE WHEN p_level <> 'client' THEN r.customer_id ELSE 0 END, CASE WHEN p_level = 'invoice' THEN r.inv_id END
  ORDER BY 4, 5, 6
$$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getopendiscountclientlistonfilter(p_client int, p_customer int, p_ae int, p_invno text, p_date timestamptz)
RETURNS SETOF dbo.r_odrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_opendiscount('client', p_client, p_customer, p_ae, p_invno, p_date) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getopendiscountcustomerlistonfilter(p_client int, p_customer int, p_ae int, p_invno text, p_date timestamptz)
RETURNS SETOF dbo.r_odrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_opendiscount('customer', p_client, p_customer, p_ae, p_invno, p_date) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getopendiscountinvoicelistonfilter(p_client int, p_customer int, p_ae int, p_invno text, p_date timestamptz)
RETURNS SETOF dbo.r_odrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_opendiscount('invoice', p_client, p_customer, p_ae, p_invno, p_date) $$;

-- ========== NOA: each client-customer relationship's notice of assignment (CustomerSetup NOA dates) ==========
-- Type 1 Not Sent (no sent date), 2 Incomplete (sent, not confirmed), 3 Completed; 0 = all. Relationships created in StartDate..EndDate.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getnoareport(p_client int, p_customer int, p_type int, p_start timestamptz, p_end timestamptz)
RETURNS TABLE("ClientId" int, "CustomerId" int, "ClientName" text, "CustomerName" text, "DateCreated" timestamptz, "DateSent" timestamptz,
    "DateCompleted" timestamptz, "Type" text, "TypeId" int, "Notes" text, "EnteredBy" text)
LANGUAGE sql STABLE AS $$
  SELECT * FROM (
    SELECT r."ClientId", r."CustomerId", c."CompanyName"::text, cu."CustomerName"::text, r."CreatedOn", s."NOASentDate", s."NOAConfirmedDate",
           CASE WHEN s."NOAConfirmedDate" IS NOT NULL THEN 'Completed' WHEN s."NOASentDate" IS NOT NULL THEN 'Incomplete' ELSE 'Not Sent' END,
           CASE WHEN s."NOAConfirmedDate" IS NOT NULL THEN 3 WHEN s."NOASentDate" IS NOT NULL THEN 2 ELSE 1 END AS t,
           s."NOANotes"::text, u."Name"::text
    FROM dbo."CustomerClientRelationship" r
    JOIN dbo."ClientDetail" c ON c."Id" = r."ClientId"
    JOIN dbo."CustomerDetail" cu ON cu."Id" = r."CustomerId"
    LEFT JOIN LATERAL (SELECT * FROM dbo."CustomerSetup" x WHERE x."CustomerClientId" = r."Id" ORDER BY x."Id" DESC LIMIT 1) s ON true
    LEFT JOIN dbo."User" u ON u."Id" = coalesce(s."ModifiedBy", s."CreatedBy", r."CreatedBy")
    WHERE r."IsActive" AND (coalesce(p_client, 0) <= 0 OR r."ClientId" = p_client) AND (coalesce(p_customer, 0) <= 0 OR r."CustomerId" = p_customer)
      AND (p_start IS NULL OR r."CreatedOn"::date >= p_start::date) AND (p_end IS NULL OR r."CreatedOn"::date <= p_end::date)) q
  WHERE coalesce(p_type, 0) <= 0 OR q.t = p_type
  ORDER BY 3, 4
$$;

-- ========== Surcharge: surcharge customers' invoices dated in the statement month (default: this month) ==========
-- customer % = CustomerCreditInsurance.SurchargeFee, client % = CustomerClientCreditInsurance.SurchargeFee; amounts = net x % / 100.
-- ClientRisk = open receivables of the client-customer, CreditApproval = the relationship's client limit.
CREATE TYPE dbo.r_surrow AS ("ClientId" int, "ClientName" text, "CustomerId" int, "CustomerName" text, "SurchargeDate" timestamptz,
    "GrossAmount" numeric, "DiscountAmount" numeric, "NetAmount" numeric, "ClientRisk" numeric, "CreditApproval" numeric,
    "CustomerSurchargePercentage" numeric, "CustomerSurchargeAmount" numeric, "ClientSurchargePercentage" numeric, "ClientSurchargeAmount" numeric);
CREATE OR REPLACE FUNCTION dbo.r_surcharge(p_bycustomer boolean, p_client int, p_customer int, p_date timestamptz)
RETURNS SETOF dbo.r_surrow LANGUAGE sql STABLE AS $$
  WITH r AS (SELECT r.*, coalesce(cci."SurchargeFee", 0) AS cpct, coalesce(rel."SurchargeFee", 0) AS kpct, coalesce(rel."RefactorClientLimit", 0) AS lim
             FROM dbo.r_invall(NULL) r
             JOIN LATERAL (SELECT * FROM dbo."CustomerCreditInsurance" x WHERE x."CustomerId" = r.customer_id ORDER BY x."Id" DESC LIMIT 1) cci ON cci."Surcharge"
             LEFT JOIN LATERAL (SELECT * FROM dbo."CustomerClientCreditInsurance" x WHERE x."CustomerClientId" = r.relationship_id ORDER BY x."Id" DESC LIMIT 1) rel ON true
             WHERE date_trunc('month', r.invoice_date) = date_trunc('month', coalesce(p_date, now()))
               AND (coalesce(p_client, 0) <= 0 OR r.client_id = p_client) AND (coalesce(p_customer, 0) <= 0 OR r.customer_id = p_customer))
  SELECT CASE WHEN NOT p_bycustomer THEN r.client_id END, CASE WHEN NOT p_bycustomer THEN min(r.client_name) END, r.customer_id, min(r.customer_name),
         (date_trunc('month', coalesce(p_date, now())) + interval '1 month - 1 day'), sum(r.gross), sum(r.discount), sum(r.gross - r.discount),
         coalesce(sum(r.balance) FILTER (WHERE r.is_open), 0), max(r.lim), max(r.cpct), round(sum((r.gross - r.discount) * r.cpct / 100), 2),
         max(r.kpct), round(sum((r.gross - r.discount) * r.kpct / 100), 2)
  FROM r GROUP BY r.customer_id, CASE WHEN NOT p_bycustomer THEN r.client_id END ORDER BY 4, 2
$$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getcustomersurchargereport(p_customer int, p_date timestamptz)
RETURNS SETOF dbo.r_surrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_surcharge(true, 0, p_customer, p_date) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getclientsurchargereport(p_customer int, p_date timestamptz)
RETURNS SETOF dbo.r_surrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_surcharge(false, 0, p_customer, p_date) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getsurchargereportforexport(p_customer int, p_date timestamptz)
RETURNS SETOF dbo.r_surrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_surcharge(false, 0, p_customer, p_date) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getsurchargereportonclientlist(p_client int, p_customer int, p_date timestamptz)
RETURNS TABLE("ClientId" int, "ClientName" text, "CustomerId" int, "CustomerName" text, "SurchargeDate" timestamptz, "GrossAmount" numeric,
    "ClientSurchargeAmount" numeric)
LANGUAGE sql STABLE AS $$
  SELECT s."ClientId", s."ClientName", s."CustomerId", s."CustomerName", s."SurchargeDate", s."GrossAmount", s."ClientSurchargeAmount"
  FROM dbo.r_surcharge(false, p_client, p_customer, p_date) s
$$;

-- ========== Term changes: approved due-date changes (InvoiceTermChange) approved in StartDate..EndDate ==========
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_gettermchangereport(p_client int, p_customer int, p_ae int, p_start timestamptz, p_end timestamptz)
RETURNS TABLE("TermChangeDate" timestamptz, "ClientName" text, "CustomerName" text, "InvoiceNo" text, "DueDate" timestamptz,
    "RevisedDueDate" timestamptz, "InvoiceAmount" numeric, "Notes" text)
LANGUAGE sql STABLE AS $$
  SELECT coalesce(t."DateApproved", t."DateRequested", t."CreatedOn"), c."CompanyName"::text, cu."CustomerName"::text, i."InvoiceNo"::text,
         t."DueDate", t."RequestedDueDate", coalesce(i."InvoiceAmount", 0), t."Notes"::text
  FROM dbo."InvoiceTermChange" t
  JOIN dbo."Invoice" i ON i."Id" = t."InvoiceId"
  JOIN dbo."ClientDetail" c ON c."Id" = t."ClientId"
  LEFT JOIN dbo."CustomerDetail" cu ON cu."Id" = i."CustomerId"
  LEFT JOIN LATERAL (SELECT * FROM dbo."MasterClientSetup" x WHERE x."ClientId" = t."ClientId" ORDER BY x."Id" DESC LIMIT 1) m ON true
  WHERE t."IsActive" AND t."IsApproved" AND (coalesce(p_client, 0) <= 0 OR t."ClientId" = p_client)
    AND (coalesce(p_customer, 0) <= 0 OR i."CustomerId" = p_customer) AND (coalesce(p_ae, 0) <= 0 OR m."AccExecutive" = p_ae)
    AND (p_start IS NULL OR coalesce(t."DateApproved", t."DateRequested", t."CreatedOn")::date >= p_start::date)
    AND (p_end IS NULL OR coalesce(t."DateApproved", t."DateRequested", t."CreatedOn")::date <= p_end::date)
  ORDER BY 1 DESC, 2, 3, 4
$$;

-- ========== Paid invoices: invoices paid in the month up to DATE ==========
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getmonthlypaidinvoicereport(p_date timestamptz)
RETURNS TABLE("AssignmentId" int, "ClientId" int, "CustomerId" int, "InvoiceId" int, "CustomerName" text, "GrossAmount" numeric,
    "CollectedAmount" numeric, "InvoiceDeductions" numeric, "Type" text, "InvoiceDate" timestamptz, "InvoiceNo" text, "PaidDate" timestamptz,
    "CheckNo" text, "AssignmentPostingDate" timestamptz, "AssignmentNumber" text, "DocumentId" int, "RemittanceDocuments" text,
    "TransType" int, "PONo" text)
LANGUAGE sql STABLE AS $$
  SELECT r.assignment_id, r.client_id, r.customer_id, r.inv_id, r.customer_name, r.gross, r.paid_amount, r.amount - r.paid_amount,
         CASE WHEN i."DocumentType" = 2 THEN 'Credit Memo' ELSE 'Invoice' END, r.invoice_date, r.invoice_no, r.paid_date, NULL::text,
         r.assignment_date, r.assignment_no, NULL::int, NULL::text, coalesce(i."PaymentType", 0), r.po_number
  FROM dbo.r_invall(p_date) r JOIN dbo."Invoice" i ON i."Id" = r.inv_id
  WHERE i."IsPaid" AND r.paid_date <= coalesce(p_date, now()) AND r.paid_date > coalesce(p_date, now()) - interval '1 month'
  ORDER BY r.paid_date, r.invoice_no
$$;

-- ========== Ineligible invoices: open ineligible invoices; ReasonCode matches the ineligible code name ==========
CREATE TYPE dbo.r_inelrow AS ("CustomerId" int, "InvoiceId" int, "ClientId" int, "ClientName" text, "CustomerName" text,
    "IneligibleAmount" numeric, "InvoiceNo" text, "InvoiceDate" timestamptz, "DueDate" timestamptz, "ReasonCode" text, "Current_" numeric,
    "Days_1_30" numeric, "Days_31_60" numeric, "Days_61_90" numeric, "Days_91_120" numeric, "Days_above120" numeric, "Subtotal" numeric);
CREATE OR REPLACE FUNCTION dbo.r_ineligible(p_level text, p_client int, p_invno text, p_ae int, p_date timestamptz, p_customer int, p_reason text)
RETURNS SETOF dbo.r_inelrow LANGUAGE sql STABLE AS $$
  SELECT CASE WHEN p_level <> 'client' THEN r.customer_id ELSE 0 END, coalesce(min(r.inv_id) FILTER (WHERE p_level = 'invoice'), 0), r.client_id,
         min(r.client_name), min(r.customer_name) FILTER (WHERE p_level <> 'client'), sum(r.balance),
         min(r.invoice_no) FILTER (WHERE p_level = 'invoice'), min(r.invoice_date) FILTER (WHERE p_level = 'invoice'),
         min(r.due_date) FILTER (WHERE p_level = 'invoice'), min(r.reason_code) FILTER (WHERE p_level = 'invoice'),
         sum(dbo.r_b(r.days_due, 0, r.balance)), sum(dbo.r_b(r.days_due, 1, r.balance)), sum(dbo.r_b(r.days_due, 2, r.balance)),
         sum(dbo.r_b(r.days_due, 3, r.balance)), sum(dbo.r_b(r.days_due, 4, r.balance)), sum(dbo.r_b(r.days_due, 5, r.balance)), sum(r.balance)
  FROM dbo.r_inv(p_date) r
  WHERE NOT r.is_eligible AND (coalesce(p_client, 0) <= 0 OR r.client_id = p_client) AND dbo.r_like(r.invoice_no, p_invno)
    AND (coalesce(p_ae, 0) <= 0 OR r.acc_exec = p_ae) AND (coalesce(p_customer, 0) <= 0 OR r.customer_id = p_customer)
    AND (coalesce(p_reason, '') = '' OR r.reason_code = p_reason)
  GROUP BY r.client_id, CASE WHEN p_level <> 'client' THEN r.customer_id ELSE 0 END, CASE WHEN p_level = 'invoice' THEN r.inv_id END
  ORDER BY 4, 5, 7
$$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getineligibleinvoicereportclient(p_client int, p_invno text, p_ae int, p_date timestamptz, p_customer int, p_reason text)
RETURNS SETOF dbo.r_inelrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_ineligible('client', p_client, p_invno, p_ae, p_date, p_customer, p_reason) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getineligibleinvoicereportcustomer(p_client int, p_invno text, p_ae int, p_date timestamptz, p_customer int, p_reason text)
RETURNS SETOF dbo.r_inelrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_ineligible('customer', p_client, p_invno, p_ae, p_date, p_customer, p_reason) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getineligibleinvoicereportinvoice(p_client int, p_invno text, p_ae int, p_date timestamptz, p_customer int, p_reason text)
RETURNS SETOF dbo.r_inelrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_ineligible('invoice', p_client, p_invno, p_ae, p_date, p_customer, p_reason) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getineligibleinvoicereportexport(p_client int, p_invno text, p_ae int, p_date timestamptz, p_customer int, p_reason text)
RETURNS SETOF dbo.r_inelrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_ineligible('invoice', p_client, p_invno, p_ae, p_date, p_customer, p_reason) $$;

-- client aging drill-down (ClientAgingListModel): per customer or per invoice of one client, aged by due date
CREATE TYPE dbo.r_clagingrow AS ("ClientId" int, "ClientName" text, "CustomerId" int, "CustomerName" text, "AssignmentId" int, "AssignmentNo" text,
    "InvoiceNo" text, "PONumber" text, "InvoiceDate" timestamptz, "DueDate" timestamptz, "DiscountAmount" numeric, "GrossAmount" numeric,
    "InvoiceAmount" numeric, "Current_" numeric, "Days_1_30" numeric, "Days_31_60" numeric, "Days_61_90" numeric, "Days_91_120" numeric,
    "Days_Above120" numeric, "Subtotal" numeric, "Notes" text, "InvoiceDueDate" text, "EligibilityStatus" text, "IsEligible" boolean, "IsVerified" text);
CREATE OR REPLACE FUNCTION dbo.r_clientaging(p_level text, p_client int, p_invno text, p_assignment text, p_due timestamptz, p_invdate timestamptz,
    p_customer int, p_asof timestamptz)
RETURNS SETOF dbo.r_clagingrow LANGUAGE sql STABLE AS $$
  SELECT r.client_id, min(r.client_name), r.customer_id, min(r.customer_name), coalesce(min(r.assignment_id) FILTER (WHERE p_level = 'invoice'), 0),
         min(r.assignment_no) FILTER (WHERE p_level = 'invoice'), min(r.invoice_no) FILTER (WHERE p_level = 'invoice'),
         min(r.po_number) FILTER (WHERE p_level = 'invoice'),
         CASE WHEN p_level = 'invoice' THEN min(r.invoice_date) ELSE min(r.asof) END, CASE WHEN p_level = 'invoice' THEN min(r.due_date) ELSE min(r.asof) END,
         sum(r.discount), sum(r.gross), sum(r.amount),
         sum(dbo.r_b(r.days_due, 0, r.balance)), sum(dbo.r_b(r.days_due, 1, r.balance)), sum(dbo.r_b(r.days_due, 2, r.balance)),
         sum(dbo.r_b(r.days_due, 3, r.balance)), sum(dbo.r_b(r.days_due, 4, r.balance)), sum(dbo.r_b(r.days_due, 5, r.balance)), sum(r.balance),
         NULL::text, CASE WHEN p_level = 'invoice' THEN to_char(min(r.due_date), 'MM/DD/YYYY') END,
         CASE WHEN bool_and(r.is_eligible) THEN 'Eligible' ELSE 'Ineligible' END, bool_and(r.is_eligible),
         CASE WHEN bool_and(r.is_verified) THEN 'Yes' ELSE 'No' END
  FROM dbo.r_inv(p_asof) r
  WHERE (coalesce(p_client, 0) <= 0 OR r.client_id = p_client) AND dbo.r_like(r.invoice_no, p_invno) AND dbo.r_like(r.assignment_no, p_assignment)
    AND (p_due IS NULL OR r.due_date::date = p_due::date) AND (p_invdate IS NULL OR r.invoice_date::date = p_invdate::date)
    AND (coalesce(p_customer, 0) <= 0 OR r.customer_id = p_customer)
  GROUP BY r.client_id, r.customer_id, CASE WHEN p_level = 'invoice' THEN r.inv_id END
  ORDER BY 4, 7
$$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getcustomerlistwithclientid(p_client int, p_asof timestamptz)
RETURNS SETOF dbo.r_clagingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_clientaging('customer', p_client, '', '', NULL, NULL, 0, p_asof) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getallinvoicesbyclient(p_client int, p_asof timestamptz)
RETURNS SETOF dbo.r_clagingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_clientaging('invoice', p_client, '', '', NULL, NULL, 0, p_asof) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getclientagingdetailsonfilter(p_client int, p_invno text, p_assignment text, p_due timestamptz,
    p_invdate timestamptz, p_customer int, p_asof timestamptz)
RETURNS SETOF dbo.r_clagingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_clientaging('customer', p_client, p_invno, p_assignment, p_due, p_invdate, p_customer, p_asof) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getinvoicesonclientagingfilter(p_client int, p_invno text, p_assignment text, p_due timestamptz,
    p_invdate timestamptz, p_customer int, p_asof timestamptz)
RETURNS SETOF dbo.r_clagingrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_clientaging('invoice', p_client, p_invno, p_assignment, p_due, p_invdate, p_customer, p_asof) $$;

-- ========== Verification ==========
-- Per client: open receivables and how much of them is verified (Invoice.IsVerified). Status: 1 active, 0 inactive client, -1 all;
-- BorrowingvsNonBorrowing: 1 clients with funds employed, 0 without, -1 all. The monthly batch passes 4 arguments
-- (AsofDate, Status, AccountExecutive, BorrowingvsNonBorrowing) = (date, -1, 0, -1): they land on ClientId 0 (all) and AccountExecutive -1 (all),
-- and the 5th parameter defaults to -1.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getverificationreport(p_asof timestamptz, p_status int, p_client int, p_ae int, p_borrowing int DEFAULT -1)
RETURNS TABLE("StatusId" int, "AccountExeId" int, "AsOfDate" timestamptz, "ClientName" text, "Status" text, "LoanType" text,
    "RecourseNonRecourse" text, "GrossAR" numeric, "ARAgingTotal" numeric, "FundsEmployed" numeric, "AmountVerified" numeric,
    "BalanceVerified" numeric, "NFEVerified" numeric, "InvoiceCount" int, "VerifiedInvoices" int, "InvoicesVerified" numeric)
LANGUAGE sql STABLE AS $$
  WITH s AS (SELECT s.client_id, min(s.client_name) AS client_name, min(s.acc_exec) AS acc_exec, min(s.recourse) AS recourse,
                    min(s.loan_type) FILTER (WHERE s.loan_type_id = 1) AS loan_type, sum(s.loan_balance) AS fe
             FROM dbo.r_status(p_asof) s GROUP BY s.client_id),
       a AS (SELECT r.client_id, sum(r.balance) AS gross, coalesce(sum(r.balance) FILTER (WHERE r.is_verified), 0) AS ver, count(*)::int AS n,
                    (count(*) FILTER (WHERE r.is_verified))::int AS nv
             FROM dbo.r_inv(p_asof) r GROUP BY r.client_id)
  SELECT CASE WHEN c."IsActive" THEN 1 ELSE 0 END, s.acc_exec, coalesce(p_asof, date_trunc('day', now())), s.client_name,
         CASE WHEN c."IsActive" THEN 'Active' ELSE 'InActive' END, s.loan_type, CASE WHEN s.recourse = 1 THEN 'Recourse' ELSE 'Non-Recourse' END,
         coalesce(a.gross, 0), coalesce(a.gross, 0), s.fe, coalesce(a.ver, 0),
         CASE WHEN coalesce(a.gross, 0) <> 0 THEN round(a.ver * 100 / a.gross, 2) ELSE 0 END,
         CASE WHEN s.fe <> 0 THEN round(coalesce(a.ver, 0) * 100 / s.fe, 2) ELSE 0 END, coalesce(a.n, 0), coalesce(a.nv, 0),
         CASE WHEN coalesce(a.n, 0) <> 0 THEN round(a.nv * 100.0 / a.n, 2) ELSE 0 END
  FROM s JOIN dbo."ClientDetail" c ON c."Id" = s.client_id LEFT JOIN a ON a.client_id = s.client_id
  WHERE (coalesce(p_status, -1) NOT IN (0, 1) OR c."IsActive" = (p_status = 1)) AND (coalesce(p_client, 0) <= 0 OR s.client_id = p_client)
    AND (coalesce(p_ae, 0) <= 0 OR s.acc_exec = p_ae)
    AND (coalesce(p_borrowing, -1) NOT IN (0, 1) OR (s.fe > 0) = (p_borrowing = 1))
  ORDER BY s.client_name
$$;

-- Per open invoice with its latest verification (VerifiedInvoiceUpdate: invoice and customer number, code = GlobalInvoiceCodeNumber);
-- VerificationStatus filters on that code (0 / -1 = all). The total function gives one row per client with the sum in InvoiceTotalAmount.
CREATE TYPE dbo.r_verrow AS ("ClientId" int, "ClientName" text, "CustomerName" text, "InvoiceNumber" text, "InvoiceAmount" numeric,
    "DateVerified" timestamptz, "Code" int, "Note" text, "InvoiceTotalAmount" numeric);
CREATE OR REPLACE FUNCTION dbo.r_verification(p_total boolean, p_asof timestamptz, p_client int, p_customer int, p_ae int, p_status int,
    p_borrowing int, p_vstatus int)
RETURNS SETOF dbo.r_verrow LANGUAGE sql STABLE AS $$
  WITH v AS (
    SELECT r.*, u."DateCoded", u."GlobalInvoiceCodeNumber", coalesce(u."LatestNote", u."Description")::text AS note
    FROM dbo.r_inv(p_asof) r
    JOIN dbo."ClientDetail" c ON c."Id" = r.client_id
    LEFT JOIN LATERAL (SELECT * FROM dbo."VerifiedInvoiceUpdate" x WHERE x."InvoiceNumber" = r.invoice_no
                       AND (x."CustomerNumber" IS NULL OR x."CustomerNumber" = r.customer_no) ORDER BY x."DateCoded" DESC NULLS LAST, x."Id" DESC LIMIT 1) u ON true
    WHERE (coalesce(p_client, 0) <= 0 OR r.client_id = p_client) AND (coalesce(p_customer, 0) <= 0 OR r.customer_id = p_customer)
      AND (coalesce(p_ae, 0) <= 0 OR r.acc_exec = p_ae) AND (coalesce(p_status, -1) NOT IN (0, 1) OR c."IsActive" = (p_status = 1))
      AND (coalesce(p_borrowing, -1) NOT IN (0, 1)
           OR ((SELECT coalesce(sum(t.advances + t.fees - t.collected), 0) FROM dbo.r_tx() t WHERE t.client_id = r.client_id
                AND t.tx_date::date <= dbo.r_day(p_asof)) > 0) = (p_borrowing = 1))
      AND (coalesce(p_vstatus, 0) <= 0 OR u."GlobalInvoiceCodeNumber" = p_vstatus))
  SELECT v.client_id, v.client_name, v.customer_name, v.invoice_no, v.balance, v."DateCoded", v."GlobalInvoiceCodeNumber", v.note,
         sum(v.balance) OVER (PARTITION BY v.client_id)
  FROM v WHERE NOT p_total
  UNION ALL
  SELECT v.client_id, min(v.client_name), NULL, NULL, NULL, NULL, NULL, NULL, sum(v.balance) FROM v WHERE p_total GROUP BY v.client_id
  ORDER BY 2, 3, 4
$$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getverificationdetail(p_asof timestamptz, p_client int, p_customer int, p_ae int, p_status int, p_borrowing int, p_vstatus int)
RETURNS SETOF dbo.r_verrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_verification(false, p_asof, p_client, p_customer, p_ae, p_status, p_borrowing, p_vstatus) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getverificationdetailexport(p_asof timestamptz, p_client int, p_customer int, p_ae int, p_status int, p_borrowing int, p_vstatus int)
RETURNS SETOF dbo.r_verrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_verification(false, p_asof, p_client, p_customer, p_ae, p_status, p_borrowing, p_vstatus) $$;
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getverificationinvoicetotal(p_asof timestamptz, p_client int, p_customer int, p_ae int, p_status int, p_borrowing int, p_vstatus int)
RETURNS SETOF dbo.r_verrow LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.r_verification(true, p_asof, p_client, p_customer, p_ae, p_status, p_borrowing, p_vstatus) $$;

-- ========== Customer statement: TWO result sets, as SQL Server's procedure gives them ==========
-- A PostgreSQL function cannot return two result sets, so it returns two refcursors (the customer with its aging, then its open
-- invoices); the provider (stubs/EFPostgres) reads a refcursor-only result as the cursors' result sets, in order.
CREATE OR REPLACE FUNCTION dbo.jalrinex_sp_getcustomerstatementreportdata(p_customer int) RETURNS SETOF refcursor LANGUAGE plpgsql AS $$
DECLARE k text := 'custstatement_' || replace(gen_random_uuid()::text, '-', '');
BEGIN
  -- holdable cursors outlive the statement's own transaction; the provider closes them after reading
  EXECUTE format($q$DECLARE %I CURSOR WITH HOLD FOR
    SELECT cu."Id" AS "CustomerId", cu."CustomerName"::text AS "CustomerName", cu."Address1"::text AS "Address1", cu."City"::text AS "City",
           cu."State"::text AS "State", cu."Zip"::text AS "Zip", cu."CustomerNo"::text AS "CustomerNo",
           coalesce(sum(r.balance), 0) AS "TotalAR", coalesce(sum(dbo.r_b(r.days_due, 0, r.balance)), 0) AS "Current",
           coalesce(sum(dbo.r_b(r.days_due, 1, r.balance)), 0) AS "Days_1_30", coalesce(sum(dbo.r_b(r.days_due, 2, r.balance)), 0) AS "Days_31_60",
           coalesce(sum(dbo.r_b(r.days_due, 3, r.balance)), 0) AS "Days_61_90",
           coalesce(sum(dbo.r_b(r.days_due, 4, r.balance) + dbo.r_b(r.days_due, 5, r.balance)), 0) AS "Days_91"
    FROM dbo."CustomerDetail" cu LEFT JOIN dbo.r_inv(NULL) r ON r.customer_id = cu."Id"
    WHERE cu."Id" = %s GROUP BY cu."Id"$q$, k || '_1', coalesce(p_customer, 0));
  RETURN NEXT (k || '_1')::refcursor;
  EXECUTE format($q$DECLARE %I CURSOR WITH HOLD FOR
    SELECT r.client_name AS "ClientName", r.client_id AS "ClientId", r.po_number AS "PONumber", r.balance AS "InvoiceAmount",
           r.invoice_date AS "InvoiceDate", r.invoice_no AS "InvoiceNumber", r.due_date AS "InvoiceDueDate"
    FROM dbo.r_inv(NULL) r WHERE r.customer_id = %s ORDER BY r.due_date, r.invoice_no$q$, k || '_2', coalesce(p_customer, 0));
  RETURN NEXT (k || '_2')::refcursor;
END $$;

-- ========== text overloads for the calls that send '' for an unset date ==========
-- For each function and each combination of its ''-able date parameters (positions, 1-based) a wrapper taking text there.
DO $$
DECLARE f record; sig text[]; args text[]; n int; k int; mask int; q text; res text;
BEGIN
  FOR f IN SELECT * FROM (VALUES
      ('jalrinex_sp_getaragingclientdetail', ARRAY[1]), ('jalrinex_sp_getaragingcustomerdetail', ARRAY[1]),
      ('jalrinex_sp_getaraginginvoicelist', ARRAY[1]), ('jalrinex_sp_getaragingreportforexport', ARRAY[1]),
      ('jalrinex_sp_getinvoicedateagingclientdetail', ARRAY[1]), ('jalrinex_sp_getinvoicedateagingcustomerdetail', ARRAY[1]),
      ('jalrinex_sp_getinvoicedateaginginvoicelist', ARRAY[1]), ('jalrinex_sp_getinvoicedateagingreportforexport', ARRAY[1]),
      ('jalrinex_sp_getcustomeragingdetail', ARRAY[3]), ('jalrinex_sp_getcustomeragingclients', ARRAY[3]),
      ('jalrinex_sp_getcustomeraginginvoices', ARRAY[3]), ('jalrinex_sp_getcustomeragingforexport', ARRAY[3]),
      ('jalrinex_sp_getineligibleinvoicereportclient', ARRAY[4]), ('jalrinex_sp_getineligibleinvoicereportcustomer', ARRAY[4]),
      ('jalrinex_sp_getineligibleinvoicereportinvoice', ARRAY[4]), ('jalrinex_sp_getineligibleinvoicereportexport', ARRAY[4]),
      ('jalrinex_sp_getclientagingdetailsonfilter', ARRAY[4, 5]), ('jalrinex_sp_getinvoicesonclientagingfilter', ARRAY[4, 5])) AS v(name, dates)
  LOOP
    SELECT string_to_array(oidvectortypes(p.proargtypes), ', '), pg_get_function_result(p.oid) INTO sig, res FROM pg_proc p
      WHERE p.proname = f.name AND p.pronamespace = 'dbo'::regnamespace;
    n := array_length(f.dates, 1);
    FOR mask IN 1 .. (1 << n) - 1 LOOP
      args := ARRAY[]::text[]; q := '';
      FOR k IN 1 .. array_length(sig, 1) LOOP
        IF k = ANY (f.dates) AND (mask >> (array_position(f.dates, k) - 1)) & 1 = 1 THEN
          args := args || 'text'::text; q := q || CASE WHEN k > 1 THEN ', ' ELSE '' END || format('NULLIF($%s, '''')::timestamptz', k);
        ELSE
          args := args || sig[k]; q := q || CASE WHEN k > 1 THEN ', ' ELSE '' END || format('$%s', k);
        END IF;
      END LOOP;
      EXECUTE format('CREATE OR REPLACE FUNCTION dbo.%I(%s) RETURNS %s LANGUAGE sql STABLE AS $f$ SELECT * FROM dbo.%I(%s) $f$',
                     f.name, array_to_string(args, ', '), res, f.name, q);
    END LOOP;
  END LOOP;
END $$;
