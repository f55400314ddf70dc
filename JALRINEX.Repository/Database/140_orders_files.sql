-- Orders, the credit insurer's (IXRERIA) files and the AXIM files: the procedures of
-- OrderList, Order (credit-order file), BatchProcess (credit-line changes), the three file imports
-- (function imports after BulkInsert) and the two aging exports, as PostgreSQL functions.

-- Seed: the status of each reason code (GlobalEnums.GeneralOrderStatus), which the order lists
-- (pending / history / archive) and the approved-order sums read through ReasonCodes.StatusId.
UPDATE dbo."ReasonCodes" rc SET "StatusId" = s.status
FROM (VALUES ('A01', 2), ('D01', 3), ('D02', 3), ('D04', 3), ('H00', 1), ('H03', 1), ('H99', 1), ('TOC', 4),
             ('SUCCESSFUL', 2), ('PENDING', 1), ('REJECTED', 3), ('DECLINED', 3), ('INELIGIBLE', 3),
             ('PENDING_FOR_CREDIT', 1), ('NO_CREDIT_LINE', 3), ('ModifiedAdjustedLimit', 5)) AS s(code, status)
WHERE rc."CodeName" = s.code::citext AND rc."StatusId" IS NULL;

-- OrderListRepository.GetOrderList: the order history / archive / pending lists with their filters.
-- Ids and amounts of 0 and NULL texts/dates mean "no filter"; ReportType is OrderHistory (decided
-- orders), OrderArchive (archived) or OrderPending (not yet decided).
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_GetOrderHistory(
    p_ClientId integer, p_CustomerId integer, p_CodeId integer, p_StatusId integer,
    p_PONumber text, p_CustomerNo text, p_ClientLogNo text,
    p_StartDate timestamptz, p_EndDate timestamptz, p_OrderSubmitDate timestamptz, p_CancelDate timestamptz,
    p_ShipDate timestamptz, p_FromAmount numeric, p_ToAmount numeric, p_ReportType text)
RETURNS TABLE("Id" integer, "OrderDate" timestamptz, "ClientNo" text, "ClientId" integer, "ClientName" text,
              "CustomerNo" text, "CustomerId" integer, "CustomerName" text, "City" text, "State" text,
              "Country" text, "JALRINEXDecisionNo" text, "ClientLogNo" text, "PONumber" text,
              "ShipDate" timestamptz, "CancelDate" timestamptz, "TermsId" integer, "TermsName" text,
              "RequestedAmount" numeric, "Code" text, "CodeId" integer, "StatusId" integer,
              "StatusName" text, "IsClient" boolean)
LANGUAGE sql STABLE AS $$
    SELECT o."Id", o."OrderDate", mcs."ClientNo"::text, o."ClientId", cl."CompanyName"::text,
           NULLIF(cu."CustomerNo", '')::text, o."CustomerId", cu."CustomerName"::text, cu."City"::text,
           cu."State"::text, cu."Country"::text, o."JALRINEXDecisionNo"::text, o."ClientLogNo"::text,
           o."PONumber"::text, o."ShipDate", o."CancelDate", o."TermsId", t."TermsName"::text,
           COALESCE(o."OrderAmount", 0), rc."CodeName"::text, COALESCE(o."ReasonCodeId", 0),
           COALESCE(rc."StatusId", 1), COALESCE(st."StatusName", 'Pending')::text, cu."IsClient"
    FROM dbo."Order" o
    LEFT JOIN dbo."ClientDetail" cl ON cl."Id" = o."ClientId"
    LEFT JOIN LATERAL (SELECT m."ClientNo" FROM dbo."MasterClientSetup" m WHERE m."ClientId" = o."ClientId"
                       ORDER BY m."Id" DESC LIMIT 1) mcs ON true
    LEFT JOIN dbo."CustomerDetail" cu ON cu."Id" = o."CustomerId"
    LEFT JOIN dbo."Terms" t ON t."Id" = o."TermsId"
    LEFT JOIN dbo."ReasonCodes" rc ON rc."Id" = o."ReasonCodeId"
    LEFT JOIN dbo."OrderStatus" st ON st."Id" = COALESCE(rc."StatusId", 1)
    WHERE o."IsActive"
      AND CASE lower(p_ReportType)
            WHEN 'orderarchive' THEN o."IsArchive"
            WHEN 'orderpending' THEN NOT o."IsArchive" AND COALESCE(rc."StatusId", 1) = 1
            ELSE NOT o."IsArchive" AND COALESCE(rc."StatusId", 1) <> 1 END
      AND (COALESCE(p_ClientId, 0) = 0 OR o."ClientId" = p_ClientId)
      AND (COALESCE(p_CustomerId, 0) = 0 OR o."CustomerId" = p_CustomerId)
      AND (COALESCE(p_CodeId, 0) = 0 OR o."ReasonCodeId" = p_CodeId)
      AND (COALESCE(p_StatusId, 0) = 0 OR COALESCE(rc."StatusId", 1) = p_StatusId)
      AND (NULLIF(p_PONumber, '') IS NULL OR o."PONumber" = p_PONumber::citext)
      AND (NULLIF(p_CustomerNo, '') IS NULL OR cu."CustomerNo" = p_CustomerNo::citext)
      AND (NULLIF(p_ClientLogNo, '') IS NULL OR o."ClientLogNo" = p_ClientLogNo::citext)
      AND (p_StartDate IS NULL OR o."OrderDate"::date >= p_StartDate::date)
      AND (p_EndDate IS NULL OR o."OrderDate"::date <= p_EndDate::date)
      AND (p_OrderSubmitDate IS NULL OR o."OrderDate"::date = p_OrderSubmitDate::date)
      AND (p_CancelDate IS NULL OR o."CancelDate"::date = p_CancelDate::date)
      AND (p_ShipDate IS NULL OR o."ShipDate"::date = p_ShipDate::date)
      AND (COALESCE(p_FromAmount, 0) = 0 OR o."OrderAmount" >= p_FromAmount)
      AND (COALESCE(p_ToAmount, 0) = 0 OR o."OrderAmount" <= p_ToAmount)
    ORDER BY o."OrderDate" DESC, o."Id" DESC
$$;

-- The client number the IXRERIA files carry: four characters after the four-character group
-- (MasterClientSetup.ClientNo is group + client, as CreateCustomerClientRelationship reads it).
CREATE OR REPLACE FUNCTION dbo.jalrinex_ixreria_clientno(p_ClientNo text)
RETURNS text LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN length(trim(p_ClientNo)) >= 8 THEN substr(trim(p_ClientNo), 5, 4) ELSE trim(p_ClientNo) END
$$;

-- Order.GetCustomerOrder: the customers (one row per client and customer) of the orders waiting to
-- be sent to IXRERIA (OrdSentToIXRERIA = SendToIXRERIA). The dummy argument of the caller is unused.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_CreditCustomerList()
RETURNS TABLE("Id" integer, "RefactorCustomerType" integer, "CustomerId" integer, "ClientNo" text,
              "CustomerNo" text, "CustomerName" text, "CustomerAddress1" text, "CustomerAddress2" text,
              "City" text, "State" text, "zip" text, "Country" text, "Countrycode" text, "PhoneNumber" text)
LANGUAGE sql STABLE AS $$
    SELECT (row_number() OVER (ORDER BY x."ClientId", x."CustomerId"))::integer, cci."RefactorCustomerType",
           x."CustomerId", COALESCE(dbo.jalrinex_ixreria_clientno(mcs."ClientNo"), ''),
           NULLIF(trim(cu."CustomerNo"), '')::text, COALESCE(cu."CustomerName", '')::text,
           COALESCE(cu."Address1", '')::text, cu."Address2"::text, cu."City"::text, cu."State"::text,
           COALESCE(cu."Zip", cu."PostalCode")::text, cu."Country"::text, cu."CountryCode"::text, cu."Phone"::text
    FROM (SELECT DISTINCT o."ClientId", o."CustomerId" FROM dbo."Order" o
          WHERE o."IsActive" AND NOT o."IsArchive" AND o."OrdSentToIXRERIA" = 2) x
    JOIN dbo."CustomerDetail" cu ON cu."Id" = x."CustomerId"
    LEFT JOIN LATERAL (SELECT m."ClientNo" FROM dbo."MasterClientSetup" m WHERE m."ClientId" = x."ClientId"
                       ORDER BY m."Id" DESC LIMIT 1) mcs ON true
    LEFT JOIN LATERAL (SELECT c."RefactorCustomerType" FROM dbo."CustomerCreditInsurance" c
                       WHERE c."CustomerId" = x."CustomerId" ORDER BY c."Id" LIMIT 1) cci ON true
$$;

-- Order.GetCustomerOrder: the orders waiting to be sent; the order reference is the JALRINEX
-- decision number, which the credit-decision file returns as the client order number.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_CreditOrderList()
RETURNS TABLE("Id" integer, "RefactorCustomerType" integer, "CustomerId" integer, "ClientNo" text,
              "customerNo" text, "OrderNo" text, "OrderAmount" numeric, "StartingShipDate" timestamptz,
              "TermDays" integer, "EndingShipDate" timestamptz, "CancellationCode" text)
LANGUAGE sql STABLE AS $$
    SELECT o."Id", cci."RefactorCustomerType", o."CustomerId", COALESCE(dbo.jalrinex_ixreria_clientno(mcs."ClientNo"), ''),
           NULLIF(trim(cu."CustomerNo"), '')::text, o."JALRINEXDecisionNo"::text, COALESCE(o."OrderAmount", 0),
           COALESCE(o."ShipDate", o."OrderDate"), COALESCE(t."Days", 0), COALESCE(o."CancelDate", o."ShipDate", o."OrderDate"),
           NULL::text
    FROM dbo."Order" o
    JOIN dbo."CustomerDetail" cu ON cu."Id" = o."CustomerId"
    LEFT JOIN dbo."Terms" t ON t."Id" = o."TermsId"
    LEFT JOIN LATERAL (SELECT m."ClientNo" FROM dbo."MasterClientSetup" m WHERE m."ClientId" = o."ClientId"
                       ORDER BY m."Id" DESC LIMIT 1) mcs ON true
    LEFT JOIN LATERAL (SELECT c."RefactorCustomerType" FROM dbo."CustomerCreditInsurance" c
                       WHERE c."CustomerId" = o."CustomerId" ORDER BY c."Id" LIMIT 1) cci ON true
    WHERE o."IsActive" AND NOT o."IsArchive" AND o."OrdSentToIXRERIA" = 2
    ORDER BY o."Id"
$$;

-- Order.UpdateOrderSentToIXRERIAFlag: the orders just written to the file become AlreadySent (3).
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_UpdateOrderSentToIXRERIAFlag()
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."Order" SET "OrdSentToIXRERIA" = 3, "ModifiedOn" = now()
    WHERE "IsActive" AND NOT "IsArchive" AND "OrdSentToIXRERIA" = 2;
    GET DIAGNOSTICS n = ROW_COUNT;
    RETURN n;
END $$;

-- CreditDecision.Save (function import): matches the batch's bulk-loaded decision rows to the orders
-- by the decision number sent as order reference, writes the decision onto the order (approved
-- amount, reason code from the action/reason code, IXRERIA reference, approver, receipt date,
-- RecievedResponse), keeps the IXRERIA customer number on the customer's credit insurance row, and
-- closes the batch.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_Sp_UpdateCreditDecision(p_BatchId integer)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."CreditDecision" d
    SET "IsMatched" = true, "MatchedOrderId" = o."Id", "MatchedCustomerId" = o."CustomerId", "ErrorMessage" = NULL
    FROM dbo."Order" o
    WHERE d."BatchId" = p_BatchId AND o."IsActive"
      AND o."JALRINEXDecisionNo" = NULLIF(trim(d."ClientOrderNo"), '');
    UPDATE dbo."CreditDecision" SET "ErrorMessage" = 'No order with decision number ' || COALESCE(trim("ClientOrderNo"), '')
    WHERE "BatchId" = p_BatchId AND NOT "IsMatched";

    UPDATE dbo."Order" o
    SET "ApprovedAmount" = d."ApprovedAmount",
        "ReasonCodeId" = COALESCE(rc."Id", o."ReasonCodeId"),
        "OrderApprovedDate" = CASE WHEN rc."StatusId" = 2 THEN now() ELSE o."OrderApprovedDate" END,
        "IXRERIAReferenceNo" = NULLIF(trim(d."IXRERIAReferenceNo"), ''),
        "CreditApproverNo" = d."CreditApproverNo"::text,
        "OrderReceiptDate" = d."OrderReceiptDate",
        "DecisionDate" = now(), "OrdSentToIXRERIA" = 4, "ModifiedOn" = now()
    FROM dbo."CreditDecision" d
    LEFT JOIN LATERAL (
        SELECT r."Id", r."StatusId" FROM dbo."ReasonCodes" r
        WHERE r."Id" = (SELECT a."ReasonCodeId" FROM dbo."ActionCode" a
                        WHERE a."IsActive" AND a."CodeName" = trim(d."ActionCode") LIMIT 1)
           OR r."CodeName" = trim(d."ActionCode") || trim(d."ReasonCode1")
        ORDER BY r."Id" LIMIT 1) rc ON true
    WHERE d."BatchId" = p_BatchId AND d."IsMatched" AND o."Id" = d."MatchedOrderId";
    GET DIAGNOSTICS n = ROW_COUNT;
    UPDATE dbo."CreditDecision" SET "IsUpdate" = true, "CreatedOn" = COALESCE("CreatedOn", now())
    WHERE "BatchId" = p_BatchId AND "IsMatched";

    UPDATE dbo."CustomerCreditInsurance" c
    SET "RefactoredCustomerNo" = trim(d."IXRERIACustomerNo"), "ModifiedOn" = now()
    FROM dbo."CreditDecision" d
    WHERE d."BatchId" = p_BatchId AND d."IsMatched" AND c."CustomerId" = d."MatchedCustomerId"
      AND NULLIF(trim(d."IXRERIACustomerNo"), '') IS NOT NULL;

    UPDATE dbo."BatchProcess"
    SET "EndDate" = now(), "IsProcess" = true, "ProcessMessage" = 'CreditDecision File Update Completed'
    WHERE "Id" = p_BatchId;
    RETURN n;
END $$;

-- CreditLine.Save (function import): matches the batch's credit-line rows to customers (JALRINEX
-- customer number, else the IXRERIA number on the credit insurance row), records the old line, sets
-- the new approved limit where the amount changed (a withdrawn line becomes 0) and closes the batch.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_Sp_UpdateCreditLine(p_BatchId integer)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."CreditLineChange" l
    SET "IsMatched" = true, "MatchedCustomerId" = m.cust, "MatchedLineTypeId" = m.linetype,
        "MatchedLineAmount" = m.amount, "MatchedCreditCodeName" = m.code, "NewLineTypeId" = m.linetype,
        "NewCreditCodeName" = m.code, "ErrorMessage" = NULL,
        "IsLineAmountChanged" = COALESCE(m.amount, -1) <> (CASE WHEN trim(l."CreditWithdrawnCode") <> '' THEN 0 ELSE COALESCE(l."CreditLineAmount", 0) END)
    FROM (SELECT l2."Id" AS id, c."CustomerId" AS cust, c."LineType" AS linetype, c."ApprovedLimit" AS amount,
                 cc."CreditCodeName"::text AS code
          FROM dbo."CreditLineChange" l2
          JOIN LATERAL (SELECT ci.* FROM dbo."CustomerCreditInsurance" ci
                        LEFT JOIN dbo."CustomerDetail" cu ON cu."Id" = ci."CustomerId"
                        WHERE (ltrim(trim(cu."CustomerNo"), '0') = ltrim(trim(l2."ClientCustomerNo"), '0') AND trim(l2."ClientCustomerNo") <> '')
                           OR (ltrim(trim(ci."RefactoredCustomerNo"), '0') = ltrim(trim(l2."IXRERIACustomerNo"), '0') AND trim(l2."IXRERIACustomerNo") <> '')
                        ORDER BY (ltrim(trim(cu."CustomerNo"), '0') = ltrim(trim(l2."ClientCustomerNo"), '0')) DESC, ci."Id" LIMIT 1) c ON true
          LEFT JOIN dbo."CreditCode" cc ON cc."Id" = c."LineType"
          WHERE l2."BatchId" = p_BatchId) m
    WHERE l."Id" = m.id;
    UPDATE dbo."CreditLineChange" SET "ErrorMessage" = 'Customer not found: ' || COALESCE(trim("ClientCustomerNo"), '')
    WHERE "BatchId" = p_BatchId AND NOT "IsMatched";

    UPDATE dbo."CustomerCreditInsurance" c
    SET "ApprovedLimit" = CASE WHEN trim(l."CreditWithdrawnCode") <> '' THEN 0 ELSE COALESCE(l."CreditLineAmount", 0) END,
        "ModifiedOn" = now()
    FROM dbo."CreditLineChange" l
    WHERE l."BatchId" = p_BatchId AND l."IsMatched" AND l."IsLineAmountChanged" AND c."CustomerId" = l."MatchedCustomerId";
    GET DIAGNOSTICS n = ROW_COUNT;
    UPDATE dbo."CreditLineChange" SET "IsLineAmountUpdated" = true, "CreatedOn" = COALESCE("CreatedOn", now())
    WHERE "BatchId" = p_BatchId AND "IsMatched" AND "IsLineAmountChanged";
    UPDATE dbo."CreditLineChange" SET "CreatedOn" = COALESCE("CreatedOn", now()) WHERE "BatchId" = p_BatchId;

    UPDATE dbo."BatchProcess"
    SET "EndDate" = now(), "IsProcess" = true, "ProcessMessage" = 'CreditLine File Update Completed'
    WHERE "Id" = p_BatchId;
    RETURN n;
END $$;

-- InvoiceVerifiedUpdate.Save (function import): the verified-invoice rows not yet applied (the rows
-- carry no batch id; BulkInsert has just added this file's rows) mark their invoice verified,
-- matched by invoice number and, when given, the customer name; unmatched rows keep an error.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_InvoiceVerifiedStatusUpdate(p_BatchId integer)
RETURNS integer LANGUAGE plpgsql AS $$
DECLARE n integer;
BEGIN
    UPDATE dbo."Invoice" i SET "IsVerified" = true, "ModifiedOn" = now()
    FROM dbo."VerifiedInvoiceUpdate" v
    WHERE NOT COALESCE(v."IsUpdated", false) AND v."ErrorMessage" IS NULL AND i."IsActive"
      AND i."InvoiceNo" = trim(v."InvoiceNumber")
      AND (NULLIF(trim(v."CustomerName"), '') IS NULL
           OR EXISTS (SELECT 1 FROM dbo."CustomerDetail" cu WHERE cu."Id" = i."CustomerId" AND cu."CustomerName" = trim(v."CustomerName")));
    GET DIAGNOSTICS n = ROW_COUNT;

    UPDATE dbo."VerifiedInvoiceUpdate" v SET "IsUpdated" = true, "ModifiedOn" = now()
    WHERE NOT COALESCE(v."IsUpdated", false) AND v."ErrorMessage" IS NULL
      AND EXISTS (SELECT 1 FROM dbo."Invoice" i
                  WHERE i."IsActive" AND i."InvoiceNo" = trim(v."InvoiceNumber")
                    AND (NULLIF(trim(v."CustomerName"), '') IS NULL
                         OR EXISTS (SELECT 1 FROM dbo."CustomerDetail" cu WHERE cu."Id" = i."CustomerId" AND cu."CustomerName" = trim(v."CustomerName"))));
    UPDATE dbo."VerifiedInvoiceUpdate" v SET "ErrorMessage" = 'Invoice not found: ' || COALESCE(trim(v."InvoiceNumber"), ''), "ModifiedOn" = now()
    WHERE NOT COALESCE(v."IsUpdated", false) AND v."ErrorMessage" IS NULL;

    UPDATE dbo."BatchProcess"
    SET "EndDate" = now(), "IsProcess" = true, "ProcessMessage" = 'VerifiedInvoice File Update Completed'
    WHERE "Id" = p_BatchId;
    RETURN n;
END $$;

-- BatchProcessRepository.GetIXRERIACreditLineChanges: the stored credit-line change rows, filtered by
-- customer id (NULL = all), customer number ('' = all), line type (0 = all: the old or the new
-- line's credit code) and update day (NULL = all). The grid paging members come back as 0/NULL.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_Sp_GetCreditLineChanges(p_CustomerId integer, p_CustomerNo text,
    p_LineType integer, p_UpdatedDate timestamptz)
RETURNS TABLE("Id" integer, "JALRINEXCustomerNo" text, "RefactorCustomerNo" text, "CustomerName" text,
              "OldLineType" text, "NewLineType" text, "DateOfUpdate" timestamptz, "OldLineAmount" numeric,
              "NewLineAmount" numeric, "Status" text, "Exception" text, "CustomerId" text, "CustomerNo" text,
              "LineType" integer, "UpdatedDate" timestamptz, "Draw" integer, "Start" integer, "Length" integer,
              "ReportType" text)
LANGUAGE sql STABLE AS $$
    SELECT l."Id", COALESCE(cu."CustomerNo", l."ClientCustomerNo")::text, l."IXRERIACustomerNo"::text,
           COALESCE(cu."CustomerName", l."CustomerName")::text, l."MatchedCreditCodeName"::text,
           l."NewCreditCodeName"::text, COALESCE(l."ModifiedOn", l."CreatedOn", b."StartedDate", l."DateOfExtract"),
           l."MatchedLineAmount", l."CreditLineAmount",
           CASE WHEN NOT l."IsMatched" THEN 'Not Matched' WHEN l."IsLineAmountUpdated" THEN 'Updated' ELSE 'No Change' END,
           l."ErrorMessage"::text, l."MatchedCustomerId"::text, cu."CustomerNo"::text,
           COALESCE(l."NewLineTypeId", l."MatchedLineTypeId", 0), COALESCE(l."CreatedOn", b."StartedDate"),
           0, 0, 0, NULL::text
    FROM dbo."CreditLineChange" l
    LEFT JOIN dbo."BatchProcess" b ON b."Id" = l."BatchId"
    LEFT JOIN dbo."CustomerDetail" cu ON cu."Id" = l."MatchedCustomerId"
    WHERE (p_CustomerId IS NULL OR l."MatchedCustomerId" = p_CustomerId)
      AND (COALESCE(p_CustomerNo, '') = '' OR cu."CustomerNo" = p_CustomerNo::citext
           OR l."ClientCustomerNo" = p_CustomerNo::citext OR l."IXRERIACustomerNo" = p_CustomerNo::citext)
      AND (COALESCE(p_LineType, 0) = 0 OR l."MatchedLineTypeId" = p_LineType OR l."NewLineTypeId" = p_LineType)
      AND (p_UpdatedDate IS NULL OR COALESCE(l."CreatedOn", b."StartedDate")::date = p_UpdatedDate::date)
    ORDER BY l."Id" DESC
$$;

-- Open (active, unpaid, not charged back) invoice balances with their days past due, for the agings.
-- Kept apart from jalrinex_customeropeninvoices (130): any assignment, approved or not, GrossAmount first, charge-backs out.
CREATE OR REPLACE FUNCTION dbo.jalrinex_open_invoices()
RETURNS TABLE(invoice_id integer, customer_id integer, client_id integer, balance numeric, days_past_due integer)
LANGUAGE sql STABLE AS $$
    SELECT i."Id", i."CustomerId", a."ClientId",
           COALESCE(i."GrossAmount", i."InvoiceAmount", 0) - COALESCE(i."PaidAmount", 0),
           (current_date - COALESCE(i."InvoiceDueDate", i."InvoiceDate", now())::date)
    FROM dbo."Invoice" i
    LEFT JOIN dbo."Assignment" a ON a."Id" = i."AssignmentId"
    WHERE i."IsActive" AND NOT i."IsPaid" AND NOT i."IsChargeBack"
$$;

-- MasterCustomerListDetail.GetIXRERIAAgingList: one fixed-width summary aging row per refactored
-- customer with aging transmission on and an open balance; every field comes padded to its width
-- (the file writer only concatenates): type 4, record type 1, IXRERIA number 15, name/addresses 30,
-- city 17, state 2, zip 9, country 17, country code 3, phone 10, amounts 12 digits (whole dollars).
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_IXRERIASummaryBalanceAging()
RETURNS TABLE("Id" integer, "RefactorTypeNo" text, "RecordType" text, "RefactorNumber" text,
              "MasterCustomerName" text, "Address1" text, "Address2" text, "City" text, "State" text, "Zip" text,
              "Country" text, "CountryCode" text, "Phone" text, "AmountOutstanding" text, "Current" text,
              "Days_1_9" text, "Days_10_30" text, "Days_31_60" text, "Days_61_90" text, "Days_above90" text,
              "Credits" text, "DisputedAmount" text)
LANGUAGE sql STABLE AS $$
    WITH bal AS (
        SELECT o.customer_id,
               sum(o.balance) FILTER (WHERE o.balance > 0) AS total,
               sum(o.balance) FILTER (WHERE o.balance > 0 AND o.days_past_due <= 0) AS cur,
               sum(o.balance) FILTER (WHERE o.balance > 0 AND o.days_past_due BETWEEN 1 AND 9) AS d1,
               sum(o.balance) FILTER (WHERE o.balance > 0 AND o.days_past_due BETWEEN 10 AND 30) AS d10,
               sum(o.balance) FILTER (WHERE o.balance > 0 AND o.days_past_due BETWEEN 31 AND 60) AS d31,
               sum(o.balance) FILTER (WHERE o.balance > 0 AND o.days_past_due BETWEEN 61 AND 90) AS d61,
               sum(o.balance) FILTER (WHERE o.balance > 0 AND o.days_past_due > 90) AS d90,
               -sum(o.balance) FILTER (WHERE o.balance < 0) AS credits
        FROM dbo.jalrinex_open_invoices() o GROUP BY o.customer_id),
    amt AS (SELECT b.*, (SELECT COALESCE(sum(cb."GrossAmount" - COALESCE(cb."PaidAmount", 0)), 0) FROM dbo."Invoice" cb
                        WHERE cb."CustomerId" = b.customer_id AND cb."IsActive" AND cb."IsChargeBack" AND NOT cb."IsPaid") AS disputed
            FROM bal b WHERE COALESCE(b.total, 0) > 0)
    SELECT cu."Id",
           CASE ci."RefactorCustomerType" WHEN 2 THEN '766L' WHEN 3 THEN '899E' ELSE '765L' END,
           'A',
           rpad(COALESCE(trim(ci."RefactoredCustomerNo"), ''), 15),
           rpad(left(COALESCE(cu."CustomerName", ''), 30), 30), rpad(left(COALESCE(cu."Address1", ''), 30), 30),
           rpad(left(COALESCE(cu."Address2", ''), 30), 30), rpad(left(COALESCE(cu."City", ''), 17), 17),
           rpad(left(COALESCE(cu."State", ''), 2), 2),
           lpad(left(regexp_replace(COALESCE(cu."Zip", cu."PostalCode", ''), '[^0-9A-Za-z]', '', 'g'), 9), 9, '0'),
           rpad(left(COALESCE(cu."Country", ''), 17), 17), rpad(left(COALESCE(cu."CountryCode"::text, ''), 3), 3),
           rpad(left(regexp_replace(COALESCE(cu."Phone", ''), '[^0-9]', '', 'g'), 10), 10),
           lpad(round(a.total)::bigint::text, 12, '0'), lpad(round(COALESCE(a.cur, 0))::bigint::text, 12, '0'),
           lpad(round(COALESCE(a.d1, 0))::bigint::text, 12, '0'), lpad(round(COALESCE(a.d10, 0))::bigint::text, 12, '0'),
           lpad(round(COALESCE(a.d31, 0))::bigint::text, 12, '0'), lpad(round(COALESCE(a.d61, 0))::bigint::text, 12, '0'),
           lpad(round(COALESCE(a.d90, 0))::bigint::text, 12, '0'), lpad(round(COALESCE(a.credits, 0))::bigint::text, 12, '0'),
           lpad(round(a.disputed)::bigint::text, 12, '0')
    FROM amt a
    JOIN dbo."CustomerDetail" cu ON cu."Id" = a.customer_id
    JOIN LATERAL (SELECT c.* FROM dbo."CustomerCreditInsurance" c WHERE c."CustomerId" = cu."Id"
                  ORDER BY c."Id" LIMIT 1) ci ON true
    WHERE ci."Refactored" AND ci."AgingTransmission"
    ORDER BY 2, cu."Id"
$$;

-- MasterCustomerListDetail.GetAXIMAgingList: one row per open invoice with its client, account
-- executive, loan type, customer and first two active contacts, and the last payment received.
CREATE OR REPLACE FUNCTION dbo.JALRINEX_SP_AXIM_Aging()
RETURNS TABLE("CreationDate" text, "ClientNumber" text, "ClientName" text, "AccountExecutive" text, "LoanType" text,
              "CustomerName" text, "CustomerNumber" text, "TelephoneNumber" text, "TelephoneNumber1" text,
              "TelephoneNumber2" text, "Contact1" text, "EmailAddress1" text, "Contact2" text, "EmailAddress2" text,
              "InvoiceNumber" text, "InvoiceDate" text, "NetAmount" numeric, "DueDate" text, "IneligibleCode" text,
              "AssignmentNumber" text, "PurchaseOrderNumber" text, "RecentCheckDate" text, "CheckAmount" numeric,
              "CheckNumber" text)
LANGUAGE sql STABLE AS $$
    SELECT to_char(current_date, 'MM/DD/YYYY'), mcs."ClientNo"::text, cl."CompanyName"::text, u."Name"::text,
           lt."Type"::text, cu."CustomerName"::text, cu."CustomerNo"::text, cu."Phone"::text,
           c1."Phone"::text, c2."Phone"::text, c1."ContactName"::text, c1."Email"::text, c2."ContactName"::text,
           c2."Email"::text, i."InvoiceNo"::text, to_char(i."InvoiceDate", 'MM/DD/YYYY'), o.balance,
           to_char(i."InvoiceDueDate", 'MM/DD/YYYY'), CASE WHEN NOT i."IsEligible" THEN ic."IneligibleCodeName"::text END,
           a."AssignmentNumber"::text, i."PONumber"::text, to_char(i."PaidDate", 'MM/DD/YYYY'),
           CASE WHEN COALESCE(i."PaidAmount", 0) <> 0 THEN i."PaidAmount" END, NULL::text
    FROM dbo.jalrinex_open_invoices() o
    JOIN dbo."Invoice" i ON i."Id" = o.invoice_id
    JOIN dbo."CustomerDetail" cu ON cu."Id" = i."CustomerId"
    LEFT JOIN dbo."Assignment" a ON a."Id" = i."AssignmentId"
    LEFT JOIN dbo."ClientDetail" cl ON cl."Id" = a."ClientId"
    LEFT JOIN LATERAL (SELECT m.* FROM dbo."MasterClientSetup" m WHERE m."ClientId" = a."ClientId"
                       ORDER BY m."Id" DESC LIMIT 1) mcs ON true
    LEFT JOIN dbo."AccountExecutive" ae ON ae."Id" = mcs."AccExecutive"
    LEFT JOIN dbo."User" u ON u."Id" = ae."UserId"
    LEFT JOIN dbo."LoanType" lt ON lt."Id" = mcs."MasterLoanType"
    LEFT JOIN dbo."IneligibleCode" ic ON ic."Id" = i."InEligibleId"
    LEFT JOIN LATERAL (SELECT k.* FROM dbo."CustomerContact" k WHERE k."CustomerId" = cu."Id" AND k."IsActive"
                       ORDER BY k."Id" LIMIT 1) c1 ON true
    LEFT JOIN LATERAL (SELECT k.* FROM dbo."CustomerContact" k WHERE k."CustomerId" = cu."Id" AND k."IsActive"
                       ORDER BY k."Id" OFFSET 1 LIMIT 1) c2 ON true
    WHERE o.balance <> 0
    ORDER BY mcs."ClientNo", cu."CustomerName", i."InvoiceDate", i."Id"
$$;
