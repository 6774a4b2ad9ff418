-- Stands in for the host's payment table: the rows that CommonProc.SavePayment_o2o inserts.
CREATE TABLE IF NOT EXISTS POS_O2OPAY (
    GUID           VARCHAR(32) PRIMARY KEY,
    ORDERNO        VARCHAR(40),
    PAYCODE        VARCHAR(20),
    POSID          VARCHAR(20),
    RECEIPTNO      VARCHAR(20),
    APPTYPE        VARCHAR(20),
    BUYERCODE      VARCHAR(20),
    ACTTOTALFEE    INTEGER,
    COUPONFEE      INTEGER,
    COUPONFEE_SHOP INTEGER,
    TRANSACTIONID  VARCHAR(64),
    OUTTRADENO     VARCHAR(64)
);
