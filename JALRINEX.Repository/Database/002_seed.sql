-- JALRINEX seed rows: the lookup rows whose ids the code names through GlobalEnums
-- (JALRINEX.Models/src/GlobalEnums.cs), with the numbers the enums give. Load after 001_schema.sql.

-- GlobalEnums.WorkFlow: WorkFlowTransaction.WorkFlowId
INSERT INTO dbo."WorkFlow" ("Id", "Name") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Client'),
    (2, 'Customer'),
    (3, 'BankRelationship'),
    (4, 'SubLoanSetup'),
    (5, 'Assignment'),
    (6, 'Funding'),
    (7, 'ClientTransfer'),
    (8, 'ParticipantFunding'),
    (9, 'Client_ChargeBack'),
    (10, 'ContingentLiability');
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."WorkFlow"', 'Id'), (SELECT max("Id") FROM dbo."WorkFlow")); END $$;

-- GlobalEnums.WorkFlowRule: the WorkFlowRuleId columns
INSERT INTO dbo."WorkFlowRule" ("Id", "Name") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Phase1'),
    (2, 'Phase2'),
    (3, 'Phase3'),
    (5, 'BankRelationshipPending'),
    (6, 'BankRelationshipApproved'),
    (7, 'ClientApproved'),
    (8, 'SubLoanPending'),
    (10, 'SubLoanApproved'),
    (12, 'AssignmentPendingReview'),
    (13, 'AssignmentPendingFinalApproval'),
    (14, 'AssignmentPendingVerification'),
    (15, 'AssignmentVerificationComplete'),
    (16, 'AssignmentApproved'),
    (17, 'FundingPhase1'),
    (18, 'FundingPhase2'),
    (19, 'FundingFinalPhase'),
    (20, 'PendingClientTransferApproval'),
    (21, 'ClientTransferApproved'),
    (22, 'ParticipantFundingPhase1'),
    (23, 'ParticipantFundingPhase2'),
    (24, 'ParticipantFundingFinalPhase'),
    (25, 'ClientChargeBackPhase1'),
    (26, 'ClientChargeBackPhase2'),
    (27, 'ClientChargeBackFinalPhase'),
    (28, 'ContingentNew'),
    (29, 'ContingentFunding1stApproval'),
    (30, 'ContingentFunding2ndApproval'),
    (31, 'ContingentFundingApproved'),
    (32, 'ContingentReleaseAndCloseInitiated'),
    (33, 'ContingentReleaseAndCloseApproved');
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."WorkFlowRule"', 'Id'), (SELECT max("Id") FROM dbo."WorkFlowRule")); END $$;

-- GlobalEnums.DocumentType: Document.DocumentTypeId
INSERT INTO dbo."DocumentType" ("Id", "Name") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Client Documents'),
    (2, 'Participant Documents'),
    (3, 'Client Approval Documents'),
    (4, 'Client Corporate Documents'),
    (5, 'Client Bank Relationship  Documents'),
    (6, 'Participant Bank Relationship Documents'),
    (7, 'Driver License Documents'),
    (8, 'Assignment Documents'),
    (10, 'Invoice Documents'),
    (11, 'Credit Memo Documents'),
    (12, 'Customer Documents'),
    (13, 'Cash Documents'),
    (14, 'Participant Cash Documents'),
    (15, 'OnAccount Cash Documents'),
    (16, 'Contingent Liability  Documents'),
    (18, 'Maturity Payment Document');
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."DocumentType"', 'Id'), (SELECT max("Id") FROM dbo."DocumentType")); END $$;

-- GlobalEnums.TransactionType: Transaction.TypeId (IsClient false for the participant types)
INSERT INTO dbo."TransactionType" ("Id", "TransactionTypeName", "IsClient", "IsActive") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Assignment', true, true),
    (2, 'ClientFunding', true, true),
    (3, 'CashApplication', true, true),
    (4, 'Buy OD', true, true),
    (5, 'CollateralAdjustment', true, true),
    (6, 'LoanAdjustment', true, true),
    (7, 'OnAccountCash', true, true),
    (8, 'ClientTransfer', true, true),
    (9, 'ParticipantFunding', false, true),
    (10, 'ChargeBackDilutive', true, true),
    (11, 'ChargeBackNonDilutive', true, true),
    (12, 'ParticipantCashApplication', false, true),
    (13, 'ParticipantLoanAdjustment', false, true),
    (14, 'ParticipantTransfer', false, true),
    (15, 'ContingentLiability', true, true),
    (16, 'MaturityPayment', true, true),
    (17, 'ShortPay', true, true);
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."TransactionType"', 'Id'), (SELECT max("Id") FROM dbo."TransactionType")); END $$;

-- GlobalEnums.ClientMaintenanceType: ClientMaintenance.MaintenanceTypeId; a user's look-up offers the types named as the
-- maintenance screens (MenuList.ScreenName under menu 34) the user may open, as the participant types under menu 35.
INSERT INTO dbo."ClientMaintenanceType" ("Id", "MaintenanceType", "IsActive") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Funding', true),
    (2, 'CashApplication', true),
    (3, 'Non-Factored Invoice', true),
    (4, 'ChargeBackDilutive', true),
    (5, 'ChargeBackNonDilutive', true),
    (6, 'Eligibility', true),
    (7, 'LoanAdjustment', true),
    (8, 'Transfer', true),
    (9, 'Write off', true),
    (10, 'CollateralAdjustment', true),
    (11, 'OnAccountCash', true),
    (12, 'ContingentLiability', true),
    (13, 'TermChange', true),
    (14, 'Maturity Payment', true),
    (15, 'Estimated Fee', true);
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."ClientMaintenanceType"', 'Id'), (SELECT max("Id") FROM dbo."ClientMaintenanceType")); END $$;

-- GlobalEnums.Participant_MaintenanceTypes: ParticipantMaintenance.ParticipantMaintenanceTypeId
INSERT INTO dbo."ParticipantMaintenanceType" ("Id", "ParticipantType", "IsActive") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Funding', true),
    (2, 'CashApplication', true),
    (3, 'LoanAdjustment', true),
    (4, 'Transfer', true);
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."ParticipantMaintenanceType"', 'Id'), (SELECT max("Id") FROM dbo."ParticipantMaintenanceType")); END $$;

-- RefactorMaintenanceType: one per IXRERIA maintenance screen (MenuList.ScreenName under menu 36), as the look-up matches them.
INSERT INTO dbo."RefactorMaintenanceType" ("Id", "MaintenanceType", "IsActive") OVERRIDING SYSTEM VALUE VALUES
    (1, 'IXRERIACreditLinesReceiveFileandUpdate', true),
    (2, 'IXRERIACreditLineChanges', true),
    (3, 'BatchOrderTransmissionLog', true),
    (4, 'CreditDecisionAnswerFile', true),
    (5, 'CBCandRefactorCustomerNoCrossReferenceTable', true),
    (6, 'CBCCITMissingCustomerNos', true);
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."RefactorMaintenanceType"', 'Id'), (SELECT max("Id") FROM dbo."RefactorMaintenanceType")); END $$;

-- ParticipantAdjustmentType / ParticipantFeeType (GlobalEnums.ParticipantMaintenance_FeeType): a participant loan adjustment
-- posts its amount as Fees, the adjustment type as Transaction.FeeType and the fee type as Transaction.SubType.
INSERT INTO dbo."ParticipantAdjustmentType" ("Id", "ParticipantAdjustmentTypeName", "IsActive") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Fee Adjustment', true),
    (2, 'Interest Adjustment', true);
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."ParticipantAdjustmentType"', 'Id'), (SELECT max("Id") FROM dbo."ParticipantAdjustmentType")); END $$;
INSERT INTO dbo."ParticipantFeeType" ("Id", "AdjustmentTypeId", "FeeTypeName", "IsActive") OVERRIDING SYSTEM VALUE VALUES
    (1, 1, 'Wire/ACH Fee', true),
    (2, 2, 'Interest Adjustment', true),
    (3, 1, 'Other Fee', true);
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."ParticipantFeeType"', 'Id'), (SELECT max("Id") FROM dbo."ParticipantFeeType")); END $$;

-- GlobalEnums.AdjustmentType: FeeType.AdjustmentTypeId, ClientLoanAdjustment.AdjustmentTypeId
INSERT INTO dbo."AdjustmentType" ("Id", "AdjustmentTypeName", "IsActive") OVERRIDING SYSTEM VALUE VALUES
    (1, 'FeeAdjustment', true),
    (2, 'ReturnCheck', true),
    (3, 'CashApplication', true),
    (4, 'FundingAdjustment', true),
    (5, 'Interest', true),
    (6, 'FactoringCommission', true),
    (7, 'AverageInvoiceSurcharge', true),
    (8, 'CollateralManagementFee', true),
    (9, 'CustomerSurcharge', true),
    (10, 'Deduction', true),
    (11, 'LedgerDebtPayment', true),
    (14, 'ClientWriteOff', true),
    (15, 'ClientCashCredit', true);
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."AdjustmentType"', 'Id'), (SELECT max("Id") FROM dbo."AdjustmentType")); END $$;

-- GlobalEnums.BankRelationshipType: BankRelationship.BankRelationShipTypeId
INSERT INTO dbo."BankRelationshipType" ("Id", "Name") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Client'),
    (2, 'Participant');
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."BankRelationshipType"', 'Id'), (SELECT max("Id") FROM dbo."BankRelationshipType")); END $$;

-- GlobalEnums.BatchType: BatchProcess.BatchTypeId
INSERT INTO dbo."BatchType" ("Id", "BatchTypeName", "IsActive", "CreatedBy", "CreatedOn") OVERRIDING SYSTEM VALUE VALUES
    (1, 'CreditDecision', 1, 0, now()),
    (2, 'CreditLineChanges', 1, 0, now()),
    (3, 'VerifiedInvoice', 1, 0, now());
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."BatchType"', 'Id'), (SELECT max("Id") FROM dbo."BatchType")); END $$;

-- GlobalEnums.ChargeBackType: ClientChargeBack.ChargeBackTypeId
INSERT INTO dbo."ChargebackType" ("Id", "ChargeBackTypeName", "IsActive", "CreatedBy", "CreatedOn") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Dilutive', 1, 0, now()),
    (2, 'Non-Dilutive', 1, 0, now());
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."ChargebackType"', 'Id'), (SELECT max("Id") FROM dbo."ChargebackType")); END $$;

-- GlobalEnums.NotesType: NotesHistory.TypeId
INSERT INTO dbo."NotesType" ("Id", "Name", "IsActive") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Assignment', true),
    (2, 'ClientCash', true),
    (3, 'OnAccountCash', true);
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."NotesType"', 'Id'), (SELECT max("Id") FROM dbo."NotesType")); END $$;

-- GlobalEnums.SubLoanType and ClientSummaryTypes: SubLoanSetup.SubLoanType and Transaction.SubLoanTypeId are LoanType ids
INSERT INTO dbo."LoanType" ("Id", "Type", "IsActive") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Receivable', 1),
    (2, 'Inventory', 1),
    (3, 'Equipment', 1),
    (4, 'RealEstate', 1),
    (5, 'Participation', 1),
    (6, 'ARBulk', 1),
    (7, 'Other', 1),
    (8, 'Collateral', 1),
    (9, 'Reserve', 1),
    (10, 'ApprovedTrade', 1),
    (11, 'CADV', 1);
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."LoanType"', 'Id'), (SELECT max("Id") FROM dbo."LoanType")); END $$;

-- GlobalEnums.CreditCode: CreditCode ids
INSERT INTO dbo."CreditCode" ("Id", "CreditCodeName", "IsActive") OVERRIDING SYSTEM VALUE VALUES
    (62, 'Y21', true),
    (79, 'Y38', true),
    (83, 'SUB', true);
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."CreditCode"', 'Id'), (SELECT max("Id") FROM dbo."CreditCode")); END $$;

-- GlobalEnums.GeneralOrderStatus: ReasonCodes.StatusId
INSERT INTO dbo."OrderStatus" ("Id", "StatusName", "StatusDescription") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Pending', 'Pending'),
    (2, 'Approved', 'Approved'),
    (3, 'Declined', 'Declined'),
    (4, 'Cancelled', 'Cancelled'),
    (5, 'ReadyToSendToIXRERIA', 'Ready To Send To IXRERIA');
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."OrderStatus"', 'Id'), (SELECT max("Id") FROM dbo."OrderStatus")); END $$;

-- GlobalEnums.ReasonCode: Order.ReasonCodeId
INSERT INTO dbo."ReasonCodes" ("Id", "CodeName", "IsActive") OVERRIDING SYSTEM VALUE VALUES
    (1, 'A01', true),
    (7, 'D01', true),
    (8, 'D02', true),
    (10, 'D04', true),
    (26, 'H00', true),
    (29, 'H03', true),
    (31, 'H99', true),
    (41, 'TOC', true),
    (42, 'SUCCESSFUL', true),
    (43, 'PENDING', true),
    (44, 'REJECTED', true),
    (45, 'DECLINED', true),
    (46, 'INELIGIBLE', true),
    (47, 'PENDING_FOR_CREDIT', true),
    (48, 'NO_CREDIT_LINE', true),
    (49, 'BillingCollection', true),
    (50, 'ModifiedAdjustedLimit', true);
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."ReasonCodes"', 'Id'), (SELECT max("Id") FROM dbo."ReasonCodes")); END $$;

-- GlobalEnums.AuditHeader (AuditHeaderId names the same rows): AuditDetail.AuditHeaderId (the header ids the audit-trail callers pass)
INSERT INTO dbo."AuditHeader" ("Id", "EntityName") OVERRIDING SYSTEM VALUE VALUES
    (1, 'Pricing'),
    (2, 'SubLoan Client'),
    (3, 'SubLoan Participant'),
    (4, 'System Maintenance'),
    (5, 'MasterClientSetup'),
    (6, 'Administration Terms'),
    (7, 'IneligibleSetAside'),
    (8, 'Eligiblity Criteria'),
    (10, 'CustomerSetup'),
    (11, 'CustomerCreditInsurance'),
    (12, 'CustomerClientCreditInsurance'),
    (13, 'FinalApproval');
DO $$ BEGIN PERFORM setval(pg_get_serial_sequence('dbo."AuditHeader"', 'Id'), (SELECT max("Id") FROM dbo."AuditHeader")); END $$;

-- AuditDetail: one row per audited column of the entity each header saves (AuditTrailRepository reads
-- PropertyName back from the entity; header 11 only the columns of MasterCustomerCreditInformationModel, from
-- which the edited row is mapped); ids are plain identity values, no enum names them.
INSERT INTO dbo."AuditDetail" ("AuditHeaderId", "PropertyName") VALUES
    (1, 'ClientId'),
    (1, 'InterestRate'),
    (1, 'InterestRateType'),
    (1, 'MinimumInterestRate'),
    (1, 'MinimumInterestFee'),
    (1, 'MinimumInterestFeeType'),
    (1, 'FactCommissionRate'),
    (1, 'FactCommissionRate1'),
    (1, 'FactCommissionRate2'),
    (1, 'FactCommissionRate3'),
    (1, 'FactCommissionRate4'),
    (1, 'FactCommissionMinRange1'),
    (1, 'FactCommissionMinRange2'),
    (1, 'FactCommissionMinRange3'),
    (1, 'FactCommissionMinRange4'),
    (1, 'FactCommissionMaxRange1'),
    (1, 'FactCommissionMaxRange2'),
    (1, 'FactCommissionMaxRange3'),
    (1, 'FactCommissionMaxRange4'),
    (1, 'MinFactCommissionFee'),
    (1, 'MinFactCommissionFeeType'),
    (1, 'MinFactCommissionCreditRate'),
    (1, 'MinFactCommissionCreditDuration'),
    (1, 'CollateralMngmtFee'),
    (1, 'CollateralMngmtFeeSales'),
    (1, 'MinCollateralMngmtFee'),
    (1, 'MinCollateralMngmtFeeType'),
    (1, 'MinInvoiceFee'),
    (1, 'AvgInvSurCharge'),
    (1, 'AvgInvAmount'),
    (1, 'OverAdvanceRate'),
    (1, 'OverAdvanceRateType'),
    (1, 'OverAdvanceFee'),
    (1, 'OverAdvanceFeeType'),
    (1, 'CollectionDays'),
    (1, 'CollectionDaysType'),
    (1, 'CollectedFundsRate'),
    (1, 'CollectedFundsRateType'),
    (1, 'InterestCalcDays'),
    (1, 'AnnualFee'),
    (1, 'AnnualFeeCreditLimit'),
    (1, 'DefaultRate'),
    (1, 'IsDefaultRate'),
    (1, 'EffectiveDate'),
    (1, 'AccrualFees'),
    (2, 'ClientId'),
    (2, 'SubLoanType'),
    (2, 'LineCreditLimit'),
    (2, 'AdvanceRate'),
    (2, 'InterestRate'),
    (2, 'InterestRateType'),
    (2, 'MinimumInterestRate'),
    (2, 'MinimumInterestFee'),
    (2, 'InterestFeeType'),
    (2, 'CollateralType'),
    (2, 'ParticipantId'),
    (2, 'ParticipantLoanTypeId'),
    (2, 'ParticipantLoanNo'),
    (2, 'SubLoanNo'),
    (2, 'InterestCalcDays'),
    (2, 'ContractDate'),
    (2, 'SettlementDate'),
    (2, 'InterestDueDate'),
    (2, 'MaturityDate'),
    (2, 'IsActive'),
    (2, 'WorkFlowRuleId'),
    (2, 'IsMasterLoan'),
    (2, 'ApprovedDate'),
    (2, 'CollectionDays'),
    (2, 'CollectionDaysType'),
    (2, 'CollectedFundsRate'),
    (2, 'CollectedFundsRateType'),
    (3, 'ClientId'),
    (3, 'SubLoanType'),
    (3, 'LineCreditLimit'),
    (3, 'AdvanceRate'),
    (3, 'InterestRate'),
    (3, 'InterestRateType'),
    (3, 'MinimumInterestRate'),
    (3, 'MinimumInterestFee'),
    (3, 'InterestFeeType'),
    (3, 'CollateralType'),
    (3, 'ParticipantId'),
    (3, 'ParticipantLoanTypeId'),
    (3, 'ParticipantLoanNo'),
    (3, 'SubLoanNo'),
    (3, 'InterestCalcDays'),
    (3, 'ContractDate'),
    (3, 'SettlementDate'),
    (3, 'InterestDueDate'),
    (3, 'MaturityDate'),
    (3, 'IsActive'),
    (3, 'WorkFlowRuleId'),
    (3, 'IsMasterLoan'),
    (3, 'ApprovedDate'),
    (3, 'CollectionDays'),
    (3, 'CollectionDaysType'),
    (3, 'CollectedFundsRate'),
    (3, 'CollectedFundsRateType'),
    (4, 'PrimeMonth'),
    (4, 'PrimeYear'),
    (4, 'PrimeRate'),
    (4, 'LiborMonth'),
    (4, 'LiborYear'),
    (4, 'LiborRate'),
    (4, 'IsActive'),
    (5, 'ClientId'),
    (5, 'AccExecutive'),
    (5, 'PreviousFactor'),
    (5, 'LOI'),
    (5, 'UCCDate'),
    (5, 'UCCExpirationDate'),
    (5, 'Verification'),
    (5, 'Volume'),
    (5, 'FFRiskRating'),
    (5, 'AvgInvoiceSize'),
    (5, 'ClientCreditLimit'),
    (5, 'Industry'),
    (5, 'TaxGuard'),
    (5, 'TaxGaurdAmount'),
    (5, 'TaxGaurdDate'),
    (5, 'MasterLoanType'),
    (5, 'AdvanceRate'),
    (5, 'ShortPayRule'),
    (5, 'Ineligibility'),
    (5, 'ClientNo'),
    (5, 'Comments'),
    (5, 'ContractDate'),
    (5, 'MaturityDate'),
    (5, 'Term'),
    (5, 'RenewalNotice'),
    (5, 'Recourse'),
    (5, 'Notification'),
    (5, 'GroupCode'),
    (5, 'IndustryNAICSCode'),
    (5, 'IndexRefID'),
    (5, 'UniqueID'),
    (6, 'TermsName'),
    (6, 'Days'),
    (6, 'DiscountPercent'),
    (6, 'IsActive'),
    (7, 'ClientId'),
    (7, 'Amount'),
    (7, 'Description'),
    (7, 'IsActive'),
    (8, 'EligiblityFor'),
    (8, 'EligiblityForId'),
    (8, 'ConcentrationLimit'),
    (8, 'DaysInEligible'),
    (8, 'DaysInEligibleType'),
    (8, 'CrossAge'),
    (8, 'Dilution'),
    (8, 'RawMaterials'),
    (8, 'WorkinProgress'),
    (8, 'DaysOldObsolete'),
    (8, 'InTransit'),
    (10, 'CustomerClientId'),
    (10, 'TermsId'),
    (10, 'Concentration'),
    (10, 'CreditNotes'),
    (10, 'CreditLimit'),
    (10, 'NOASentDate'),
    (10, 'NOAConfirmedDate'),
    (10, 'NOANotes'),
    (11, 'CustomerId'),
    (11, 'Refactored'),
    (11, 'ApprovedLimit'),
    (11, 'LineType'),
    (11, 'Surcharge'),
    (11, 'SurchargeFee'),
    (11, 'CreditInsured'),
    (11, 'CreditInsuranceLimit'),
    (11, 'InternalCreditLimit'),
    (11, 'CreditRating'),
    (11, 'Notes'),
    (11, 'LimitSetBy'),
    (11, 'ExpirationDate'),
    (11, 'Statements'),
    (11, 'CreditRatingDate'),
    (11, 'AgingTransmission'),
    (11, 'ReviewDate'),
    (11, 'NextReviewDate'),
    (11, 'DUNSNumber'),
    (11, 'StockSymbol'),
    (12, 'CustomerClientId'),
    (12, 'SurchargeAgreement'),
    (12, 'SurchargeFee'),
    (12, 'RefactorClientLimit'),
    (12, 'CreditInsuranceClientLimit'),
    (12, 'CreditCodeId'),
    (12, 'ApprovedOrders'),
    (12, 'OutstandingAR'),
    (12, 'RemainingClientLimit');
