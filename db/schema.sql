-- The interface settings that PosDBProc.GetInterfaceParam reads: one row per store (FDBH) and interface (ID).
CREATE TABLE IF NOT EXISTS POS_INTERFACE (
    ID        INTEGER NOT NULL,
    FDBH      INTEGER NOT NULL,
    NAME      VARCHAR(50),
    APPKEY    VARCHAR(100),
    APPSECRET VARCHAR(100),
    URL       VARCHAR(200),
    VAL1      VARCHAR(50),
    VAL2      VARCHAR(50),
    PRIMARY KEY (FDBH, ID)
);

-- Store 1, interface 1: the gateway stand-in (stubs/Gateway) on this machine; VAL1 merchant, VAL2 institution.
INSERT INTO POS_INTERFACE (ID, FDBH, NAME, APPKEY, APPSECRET, URL, VAL1, VAL2)
VALUES (1, 1, 'RenmeRen', 'demo', 'demo-secret', 'http://127.0.0.1:8650/', '898310000000001', '10000001')
ON CONFLICT (FDBH, ID) DO NOTHING;
