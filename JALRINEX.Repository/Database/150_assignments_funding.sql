-- Assignments, invoices, funding and approvals: the procedures these jobs
-- call, as PostgreSQL functions (parameters in the order the code passes them, columns the result
-- classes read).

-- The Description of a GlobalEnums.ClientMaintenanceFeeType value (a funding's fee type).
CREATE OR REPLACE FUNCTION dbo.jalrinex_fundingfeetype(p_feetype integer) RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE p_feetype WHEN 1 THEN 'Wire' WHEN 2 THEN 'ACH' WHEN 3 THEN 'Wire/Contingent Liability'
                          WHEN 4 THEN 'ACH/Contingent Liability' WHEN 5 THEN 'Check' ELSE '' END
$$;

-- ClientFundingRepository.GetFundsforApprovalI / GetFundsforApprovalII (no parameters;
-- ClientFundingApprovalModel rows): active client fundings waiting at one funding stage, with the
-- client, the sub-loan, the maintenance transaction date, the fee-type text (the Description of
-- GlobalEnums.ClientMaintenanceFeeType) and the first approver, newest request first.
CREATE OR REPLACE FUNCTION dbo.jalrinex_fundings_at_rule(p_workflowruleid integer)
RETURNS TABLE("Id" integer, "MaintenanceId" integer, "IsSelect" boolean, "ClientId" integer, "ClientName" citext,
              "LoanNo" citext, "TransactionDate" timestamptz, "AvailableAmount" numeric, "FundingAmount" numeric,
              "FeeAmount" numeric, "FeeType" integer, "FeeTypeName" text, "AmountFunded" numeric,
              "FundDate" timestamptz, "ReferenceNo" citext, "ApproverId" integer, "ApprovarName" citext,
              "Notes" citext, "NotesString" citext)
LANGUAGE sql STABLE AS $$
    SELECT f."Id", f."MaintenanceId", false, m."ClientId", c."CompanyName",
           s."SubLoanNo", m."TransactionDate", f."AvailableAmount", f."FundingAmount",
           f."FeeAmount", f."FeeType",
           dbo.jalrinex_fundingfeetype(f."FeeType"),
           f."AmountFunded", f."FundDate", f."ReferenceNo", f."ApproverId", u."Name",
           f."Notes", f."Notes"
      FROM dbo."ClientFunding" f
      JOIN dbo."ClientMaintenance" m ON m."Id" = f."MaintenanceId"
      JOIN dbo."ClientDetail" c ON c."Id" = m."ClientId"
      LEFT JOIN dbo."SubLoanSetup" s ON s."Id" = m."SubLoanSetupId"
      LEFT JOIN dbo."User" u ON u."Id" = f."ApproverId"
     WHERE f."IsActive" AND m."IsActive" AND f."WorkFlowRuleId" = p_workflowruleid
     ORDER BY m."TransactionDate" DESC, f."Id" DESC
$$;

-- Stage I: fundings requested (WorkFlowRule.FundingPhase1 = 17).
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetClientFungingApprovalI()
RETURNS TABLE("Id" integer, "MaintenanceId" integer, "IsSelect" boolean, "ClientId" integer, "ClientName" citext,
              "LoanNo" citext, "TransactionDate" timestamptz, "AvailableAmount" numeric, "FundingAmount" numeric,
              "FeeAmount" numeric, "FeeType" integer, "FeeTypeName" text, "AmountFunded" numeric,
              "FundDate" timestamptz, "ReferenceNo" citext, "ApproverId" integer, "ApprovarName" citext,
              "Notes" citext, "NotesString" citext)
LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.jalrinex_fundings_at_rule(17) $$;

-- Stage II: fundings past the first approval (WorkFlowRule.FundingPhase2 = 18).
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetClientFungingApprovalII()
RETURNS TABLE("Id" integer, "MaintenanceId" integer, "IsSelect" boolean, "ClientId" integer, "ClientName" citext,
              "LoanNo" citext, "TransactionDate" timestamptz, "AvailableAmount" numeric, "FundingAmount" numeric,
              "FeeAmount" numeric, "FeeType" integer, "FeeTypeName" text, "AmountFunded" numeric,
              "FundDate" timestamptz, "ReferenceNo" citext, "ApproverId" integer, "ApprovarName" citext,
              "Notes" citext, "NotesString" citext)
LANGUAGE sql STABLE AS $$ SELECT * FROM dbo.jalrinex_fundings_at_rule(18) $$;

-- ClientCollateralAdjustmentRepository.GetBeginningCollateralAdjustment (@ClientId, @Subloansetupid;
-- one decimal): the collateral balance the next collateral adjustment starts from, i.e. the sum of
-- the collateral posted by the active transactions of that client on that sub-loan (sales, cash,
-- charge-backs and earlier adjustments alike).
-- Not dbo.jalrinex_fn_subloancollateral (120): archived and participant rows count here.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetBeginningCollateralAdjustmentAmount(p_clientid integer, p_subloansetupid integer)
RETURNS TABLE("BeginningCollateralAmount" numeric)
LANGUAGE sql STABLE AS $$
    SELECT COALESCE(SUM(t."CollateralAmount"), 0)
      FROM dbo."Transaction" t
     WHERE t."IsActive" AND t."ClientId" = p_clientid AND t."SubLoanSetupId" = p_subloansetupid
$$;

-- Seed: the fee types of a fee adjustment (FeeType.AdjustmentTypeId = GlobalEnums.AdjustmentType.FeeAdjustment),
-- named as the fee columns of the transaction summary (TransactionSummaryListModel); read by
-- IClientLoanAdjustment.GetFeeTypeLookup, which leaves "Factoring Charge" out. Only loaded into an empty table.
INSERT INTO dbo."FeeType" ("AdjustmentTypeId", "FeeTypeName", "IsActive", "CreatedBy", "CreatedOn")
SELECT 1, v.name, true, 1, now()
  FROM (VALUES ('ACH/ Wire Fee'), ('Annual Fees'), ('Audit Fees'), ('Average Invoice Surcharge'), ('Bank Fees'),
               ('Collateral Management Fee'), ('Customer Surcharge'), ('Due Diligience Fees'), ('Factoring Charge'),
               ('Factoring Commision'), ('Interest'), ('Legal Fees'), ('Other Miscellaneous'), ('Over Advance Fee'),
               ('PO Finance Fees'), ('Unused Line Fees'), ('Contingent Liability Fees'), ('Amendment / Facility Fees'),
               ('Monitoring Fees'), ('Service Fee'), ('Excess Term Fees'), ('Shipping / Postage Fees')) AS v(name)
 WHERE NOT EXISTS (SELECT 1 FROM dbo."FeeType");

-- Seed: the liability types a contingent liability is issued as (LiabilityType, listed by
-- IContingentLiability.getLiabilityTypeLookUp; no code names an id). Only loaded into an empty table.
INSERT INTO dbo."LiabilityType" ("LiabilityTypeName", "IsActive", "CreatedBy", "CreatedOn")
SELECT v.name, true, 1, now()
  FROM (VALUES ('Standby Letter of Credit'), ('Commercial Letter of Credit'), ('Guarantee')) AS v(name)
 WHERE NOT EXISTS (SELECT 1 FROM dbo."LiabilityType");
