-- LabelAssist database (PostgreSQL): the tables behind the stored procedures the DB* classes call.
-- Loaded by scripts/db-start.sh into each site's database; safe to load again.

CREATE TABLE IF NOT EXISTS Users (
    ID          serial PRIMARY KEY,
    UserName    varchar(50) NOT NULL UNIQUE,
    Password    varchar(50) NOT NULL,
    FirstName   varchar(50) NOT NULL DEFAULT '',
    LastName    varchar(50) NOT NULL DEFAULT '',
    Occupation  varchar(50) NOT NULL DEFAULT '',
    Email       varchar(100) NOT NULL DEFAULT '',
    Approved    boolean NOT NULL DEFAULT false
);

CREATE TABLE IF NOT EXISTS Roles (
    ID             serial PRIMARY KEY,
    RoleName       varchar(32) NOT NULL UNIQUE,
    Description    varchar(512) NOT NULL DEFAULT '',
    AddLabel       boolean NOT NULL DEFAULT false,
    AddCustomer    boolean NOT NULL DEFAULT false,
    AddProduct     boolean NOT NULL DEFAULT false,
    Printing       boolean NOT NULL DEFAULT false,
    UpdateLabel    boolean NOT NULL DEFAULT false,
    UpdateProduct  boolean NOT NULL DEFAULT false,
    UpdateCustomer boolean NOT NULL DEFAULT false,
    LPSStatus      boolean NOT NULL DEFAULT false,
    Permission     int NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS UserRoles (
    UserName varchar(50) NOT NULL REFERENCES Users (UserName) ON UPDATE CASCADE ON DELETE CASCADE,
    RoleName varchar(32) NOT NULL REFERENCES Roles (RoleName) ON UPDATE CASCADE ON DELETE CASCADE,
    PRIMARY KEY (UserName, RoleName)
);

CREATE TABLE IF NOT EXISTS Customers (
    ID     serial PRIMARY KEY,
    CustID varchar(10) NOT NULL UNIQUE,
    Name   varchar(128) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Departments (
    ID     serial PRIMARY KEY,
    CustID varchar(10) NOT NULL UNIQUE,
    Name   varchar(128) NOT NULL DEFAULT ''
);

-- Customer products (Internal = false) and department categories (Internal = true).
CREATE TABLE IF NOT EXISTS Products (
    ID          serial PRIMARY KEY,
    ProductID   varchar(10) NOT NULL,
    CustID      varchar(10) NOT NULL,
    Description varchar(128) NOT NULL DEFAULT '',
    Label       varchar(50) NOT NULL DEFAULT '',
    Internal    boolean NOT NULL DEFAULT false,
    UNIQUE (ProductID, CustID)
);

CREATE TABLE IF NOT EXISTS Labels (
    ID          serial PRIMARY KEY,
    CustID      varchar(10) NOT NULL,
    ProductID   varchar(10) NOT NULL,
    Description varchar(128) NOT NULL DEFAULT '',
    NDC         varchar(10) NOT NULL DEFAULT '',
    Quantity    varchar(4) NOT NULL DEFAULT '',
    Misc        varchar(256) NOT NULL DEFAULT ''
);

-- Free-form labels of a department (CustID) and category (ProductID).
CREATE TABLE IF NOT EXISTS InternalLabels (
    ID        serial PRIMARY KEY,
    CustID    varchar(10) NOT NULL,
    ProductID varchar(10) NOT NULL,
    Data      varchar(1024) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS MessageLog (
    ID         serial PRIMARY KEY,
    LogDate    timestamp NOT NULL DEFAULT localtimestamp(0),
    Module     varchar(4),
    MsgType    varchar(1),
    UserName   varchar(50),
    ServerName varchar(50),
    UserAgent  varchar(100),
    MachineDNS varchar(32),
    UserIP     varchar(32),
    Auth       varchar(10),
    Msg        varchar(1000)
);
