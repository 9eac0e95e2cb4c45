-- Table of the K-TAG device database (KTagDevice.s3db) that KSuiteComingSoonPrt (KTAG) reads, opened
-- without a password. Its family tables are read by the device library, not here.
CREATE TABLE KTAG_COMING_SOON (KTAGGROUP TEXT, KTAGPROTOCOL INTEGER, FAM_DESC TEXT, RELEASE INTEGER);
