-- Stand-in for the company's Oracle table PURCHASE_REPORT, read by the report service's stand-in.
-- Text holds GB2312 bytes read as ISO-8859-1, as the Oracle database does.
CREATE TABLE IF NOT EXISTS purchase_report (
    "CODE" text, "ART" text, "VAR" text, "DES" text, "FARBE" text, "COLOR" text,
    "AUFKRS" text, "AUFLFD" text, "AUFPOS" text, "LIEFNR" text, "SUPPLIER" text,
    "ORDERQTY" numeric, "UNIT" text, "PRICE" numeric, "ORDERDATE" text, "STARTDATE" text,
    "ENDDATE" text, "DELQTY" numeric, "VALUE" numeric
);
