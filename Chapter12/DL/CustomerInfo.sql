CREATE TABLE CUSTOMER (
    CustID int NOT NULL PRIMARY KEY,
    CustFName nvarchar(50),
    CustLName nvarchar(50),
    CustSSN nvarchar(11),
    CustBDay nvarchar(10)
);
CREATE TABLE TRANSACTIONS (
    TransID int NOT NULL PRIMARY KEY,
    CustID int NOT NULL,
    TransAmount float,
    TransDate nvarchar(10),
    TransType nvarchar(10)
);
