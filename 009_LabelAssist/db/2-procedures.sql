-- LabelAssist stored procedures as PostgreSQL functions: one per procedure the DB* classes call,
-- same name and parameter names (the TDS stand-in in stubs/SqlServer calls them by name).
-- Result columns carry the names the code and the grid keys read; grid results start with KPIID
-- (the row id, 0 = new row in the grid) and hold a null KPIMode (set to A/U/D by the page).

-- Security: users, roles, permissions (DBSecurity, DBUser)
CREATE OR REPLACE FUNCTION CheckUserCredentials(Username text, Password text) RETURNS boolean
LANGUAGE sql AS $$ SELECT EXISTS (SELECT 1 FROM Users WHERE UserName = $1 AND Password = $2 AND Approved) $$;

CREATE OR REPLACE FUNCTION ChangeUserPassword(Username text, NewPassword text) RETURNS void
LANGUAGE sql AS $$ UPDATE Users SET Password = $2 WHERE UserName = $1 $$;

CREATE OR REPLACE FUNCTION RoleExist(Role text) RETURNS boolean
LANGUAGE sql AS $$ SELECT EXISTS (SELECT 1 FROM Roles WHERE RoleName = $1) $$;

CREATE OR REPLACE FUNCTION CreateNewRole(Rolename text, Description text, AddLabel boolean, AddCustomer boolean,
    AddProduct boolean, Printing boolean, UpdateLabel boolean, UpdateProduct boolean, UpdateCustomer boolean,
    LPSStatus boolean, Permission int) RETURNS void
LANGUAGE sql AS $$
    INSERT INTO Roles (RoleName, Description, AddLabel, AddCustomer, AddProduct, Printing, UpdateLabel,
        UpdateProduct, UpdateCustomer, LPSStatus, Permission)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9, $10, $11) $$;

CREATE OR REPLACE FUNCTION UpdateRole(Rolename text, Description text, AddLabel boolean, AddCustomer boolean,
    AddProduct boolean, Printing boolean, UpdateLabel boolean, UpdateProduct boolean, UpdateCustomer boolean,
    LPSStatus boolean, Permission int) RETURNS void
LANGUAGE sql AS $$
    UPDATE Roles SET Description = $2, AddLabel = $3, AddCustomer = $4, AddProduct = $5, Printing = $6,
        UpdateLabel = $7, UpdateProduct = $8, UpdateCustomer = $9, LPSStatus = $10, Permission = $11
    WHERE RoleName = $1 $$;

CREATE OR REPLACE FUNCTION DeleteRole(Rolename text) RETURNS void
LANGUAGE sql AS $$ DELETE FROM Roles WHERE RoleName = $1 $$;

CREATE OR REPLACE FUNCTION GetAllRoles() RETURNS TABLE ("RoleName" varchar)
LANGUAGE sql AS $$ SELECT RoleName FROM Roles ORDER BY RoleName $$;

CREATE OR REPLACE FUNCTION ds_GetRoles() RETURNS TABLE ("KPIID" int, "KPIMode" varchar, "RoleName" varchar,
    "Description" varchar, "AddLabel" boolean, "AddCustomer" boolean, "AddProduct" boolean, "Printing" boolean,
    "UpdateLabel" boolean, "UpdateProduct" boolean, "UpdateCustomer" boolean, "LPSStatus" boolean)
LANGUAGE sql AS $$
    SELECT ID, NULL, RoleName, Description, AddLabel, AddCustomer, AddProduct, Printing, UpdateLabel,
        UpdateProduct, UpdateCustomer, LPSStatus
    FROM Roles ORDER BY RoleName $$;

CREATE OR REPLACE FUNCTION GetRolesByUser(username text) RETURNS TABLE ("RoleName" varchar)
LANGUAGE sql AS $$ SELECT RoleName FROM UserRoles WHERE UserName = $1 ORDER BY RoleName $$;

CREATE OR REPLACE FUNCTION GetRolePermission(RoleName text) RETURNS TABLE ("AddLabel" boolean, "AddCustomer" boolean,
    "AddProduct" boolean, "Printing" boolean, "UpdateLabel" boolean, "UpdateProduct" boolean,
    "UpdateCustomer" boolean, "LPSStatus" boolean)
LANGUAGE sql AS $$
    SELECT AddLabel, AddCustomer, AddProduct, Printing, UpdateLabel, UpdateProduct, UpdateCustomer, LPSStatus
    FROM Roles WHERE RoleName = $1 $$;

CREATE OR REPLACE FUNCTION GetUserNames(UserName text) RETURNS TABLE ("FirstName" varchar, "LastName" varchar)
LANGUAGE sql AS $$ SELECT FirstName, LastName FROM Users WHERE UserName = $1 $$;

CREATE OR REPLACE FUNCTION UserExist(UserName text) RETURNS boolean
LANGUAGE sql AS $$ SELECT EXISTS (SELECT 1 FROM Users WHERE UserName = $1) $$;

CREATE OR REPLACE FUNCTION ds_GetUsers() RETURNS TABLE ("KPIID" int, "KPIMode" varchar, "UserName" varchar,
    "FirstName" varchar, "LastName" varchar, "Occupation" varchar, "Password" varchar, "Email" varchar,
    "Rolename" varchar, "Approved" boolean)
LANGUAGE sql AS $$
    SELECT u.ID, NULL, u.UserName, u.FirstName, u.LastName, u.Occupation, u.Password, u.Email,
        (SELECT min(r.RoleName) FROM UserRoles r WHERE r.UserName = u.UserName), u.Approved
    FROM Users u ORDER BY u.UserName $$;

CREATE OR REPLACE FUNCTION CreateNewUser(UserName text, FirstName text, LastName text, Occupation text,
    Password text, Email text, Approved boolean) RETURNS void
LANGUAGE sql AS $$
    INSERT INTO Users (UserName, FirstName, LastName, Occupation, Password, Email, Approved)
    VALUES ($1, $2, $3, $4, $5, $6, $7) $$;

CREATE OR REPLACE FUNCTION UpdateUser(UserName text, FirstName text, LastName text, Occupation text,
    Password text, Email text, Approved boolean) RETURNS void
LANGUAGE sql AS $$
    UPDATE Users SET FirstName = $2, LastName = $3, Occupation = $4, Password = $5, Email = $6, Approved = $7
    WHERE UserName = $1 $$;

CREATE OR REPLACE FUNCTION DeleteUser(UserName text) RETURNS void
LANGUAGE sql AS $$ DELETE FROM Users WHERE UserName = $1 $$;

CREATE OR REPLACE FUNCTION CreateNewUserRole(UserName text, RoleName text) RETURNS void
LANGUAGE sql AS $$ INSERT INTO UserRoles (UserName, RoleName) VALUES ($1, $2) $$;

-- A user holds one role in the Users page: the new role replaces the old ones.
CREATE OR REPLACE FUNCTION UpdateUserRole(UserName text, RoleName text) RETURNS void
LANGUAGE sql AS $$
    DELETE FROM UserRoles WHERE UserName = $1;
    INSERT INTO UserRoles (UserName, RoleName) VALUES ($1, $2) $$;

-- Customers and departments (DBCustomer, DBDepartment)
CREATE OR REPLACE FUNCTION ds_GetCustomer() RETURNS TABLE ("KPIID" int, "KPIMode" varchar, "Customer ID" varchar,
    "Name" varchar, "CustID" varchar)
LANGUAGE sql AS $$ SELECT ID, NULL, CustID, Name, CustID FROM Customers ORDER BY CustID $$;

CREATE OR REPLACE FUNCTION CreateNewCustomer(CustID text, Name text) RETURNS void
LANGUAGE sql AS $$ INSERT INTO Customers (CustID, Name) VALUES ($1, $2) $$;

CREATE OR REPLACE FUNCTION UpdateCustomer(CustID text, Name text) RETURNS void
LANGUAGE sql AS $$ UPDATE Customers SET Name = $2 WHERE CustID = $1 $$;

CREATE OR REPLACE FUNCTION DeleteCustomer(CustID text) RETURNS void
LANGUAGE sql AS $$ DELETE FROM Customers WHERE CustID = $1 $$;

CREATE OR REPLACE FUNCTION CustomerExist(cust text) RETURNS boolean
LANGUAGE sql AS $$ SELECT EXISTS (SELECT 1 FROM Customers WHERE CustID = $1) $$;

CREATE OR REPLACE FUNCTION ds_GetDepartment() RETURNS TABLE ("KPIID" int, "KPIMode" varchar, "Customer ID" varchar,
    "Name" varchar, "CustID" varchar)
LANGUAGE sql AS $$ SELECT ID, NULL, CustID, Name, CustID FROM Departments ORDER BY CustID $$;

CREATE OR REPLACE FUNCTION CreateNewDepartment(CustID text, Name text) RETURNS void
LANGUAGE sql AS $$ INSERT INTO Departments (CustID, Name) VALUES ($1, $2) $$;

CREATE OR REPLACE FUNCTION UpdateDepartment(CustID text, Name text) RETURNS void
LANGUAGE sql AS $$ UPDATE Departments SET Name = $2 WHERE CustID = $1 $$;

CREATE OR REPLACE FUNCTION DeleteDepartment(CustID text) RETURNS void
LANGUAGE sql AS $$ DELETE FROM Departments WHERE CustID = $1 $$;

CREATE OR REPLACE FUNCTION DepartmentExist(cust text) RETURNS boolean
LANGUAGE sql AS $$ SELECT EXISTS (SELECT 1 FROM Departments WHERE CustID = $1) $$;

-- Products (Internal = false) and categories (Internal = true) (DBProdcuts, DBCategory)
CREATE OR REPLACE FUNCTION ds_GetProducts() RETURNS TABLE ("KPIID" int, "KPIMode" varchar, "ProductID" varchar,
    "CustID" varchar, "Description" varchar, "Label" varchar)
LANGUAGE sql AS $$
    SELECT ID, NULL, ProductID, CustID, Description, Label FROM Products WHERE NOT Internal ORDER BY CustID, ProductID $$;

CREATE OR REPLACE FUNCTION ds_GetCategory() RETURNS TABLE ("KPIID" int, "KPIMode" varchar, "ProductID" varchar,
    "CustID" varchar, "Description" varchar, "Label" varchar)
LANGUAGE sql AS $$
    SELECT ID, NULL, ProductID, CustID, Description, Label FROM Products WHERE Internal ORDER BY CustID, ProductID $$;

CREATE OR REPLACE FUNCTION CreateNewProduct(ProdID text, CustID text, Descr text, Label text, Internal boolean) RETURNS void
LANGUAGE sql AS $$ INSERT INTO Products (ProductID, CustID, Description, Label, Internal) VALUES ($1, $2, $3, $4, $5) $$;

CREATE OR REPLACE FUNCTION UpdateProduct(ProdID text, CustID text, Descr text, Label text, Internal boolean) RETURNS void
LANGUAGE sql AS $$
    UPDATE Products SET Description = $3, Label = $4, Internal = $5 WHERE ProductID = $1 AND CustID = $2 $$;

CREATE OR REPLACE FUNCTION DeleteProduct(ProdID text, CustID text) RETURNS void
LANGUAGE sql AS $$ DELETE FROM Products WHERE ProductID = $1 AND CustID = $2 $$;

CREATE OR REPLACE FUNCTION CreateNewCategory(ProdID text, CustID text, Descr text, Label text, Internal boolean) RETURNS void
LANGUAGE sql AS $$ SELECT CreateNewProduct($1, $2, $3, $4, $5) $$;

CREATE OR REPLACE FUNCTION UpdateCategory(ProdID text, CustID text, Descr text, Label text, Internal boolean) RETURNS void
LANGUAGE sql AS $$ SELECT UpdateProduct($1, $2, $3, $4, $5) $$;

CREATE OR REPLACE FUNCTION DeleteCategory(ProdID text, CustID text) RETURNS void
LANGUAGE sql AS $$ SELECT DeleteProduct($1, $2) $$;

CREATE OR REPLACE FUNCTION GetProductsForCust(CustID text, Internal boolean) RETURNS TABLE ("ProductID" varchar, "Label" varchar)
LANGUAGE sql AS $$ SELECT ProductID, Label FROM Products WHERE CustID = $1 AND Internal = $2 ORDER BY ProductID $$;

CREATE OR REPLACE FUNCTION GetCategoryForDepartment(CustID text, Internal boolean) RETURNS TABLE ("ProductID" varchar, "Label" varchar)
LANGUAGE sql AS $$ SELECT * FROM GetProductsForCust($1, $2) $$;

-- Labels and internal labels (DBLabel, 014 SQLLabel)
CREATE OR REPLACE FUNCTION getLabelListByCustID(CustID text DEFAULT NULL) RETURNS TABLE ("KPIID" int, "KPIMode" varchar,
    "ProductID" varchar, "Description" varchar, "NDC" varchar, "Quantity" varchar, "Misc" varchar)
LANGUAGE sql AS $$
    SELECT ID, NULL, ProductID, Description, NDC, Quantity, Misc FROM Labels
    WHERE $1 IS NULL OR CustID = $1 ORDER BY ID $$;

DROP FUNCTION IF EXISTS getLabelList();
CREATE OR REPLACE FUNCTION getLabelList(CustID text DEFAULT NULL, ProdID text DEFAULT NULL) RETURNS TABLE ("KPIID" int,
    "KPIMode" varchar, "ProductID" varchar, "Description" varchar, "NDC" varchar, "Quantity" varchar, "Misc" varchar)
LANGUAGE sql AS $$ SELECT * FROM getLabelListByCustID($1) l WHERE $2 IS NULL OR l."ProductID" = $2 $$;

CREATE OR REPLACE FUNCTION CreateNewLabel(CustID text, ProdID text, Descr text, NDC text, Qty text, Misc text) RETURNS void
LANGUAGE sql AS $$
    INSERT INTO Labels (CustID, ProductID, Description, NDC, Quantity, Misc) VALUES ($1, $2, $3, $4, $5, $6) $$;

CREATE OR REPLACE FUNCTION UpdateLabel(CustID text, ProdID text, Descr text, NDC text, Qty text, Misc text, ID int) RETURNS void
LANGUAGE sql AS $$
    UPDATE Labels SET CustID = $1, ProductID = $2, Description = $3, NDC = $4, Quantity = $5, Misc = $6 WHERE ID = $7 $$;

-- Removes the label (DBLabel.DeleteLabel); the row id alone identifies it.
CREATE OR REPLACE FUNCTION LabelApproveUpdate(ProdID text, CustID text, ID int) RETURNS void
LANGUAGE sql AS $$ DELETE FROM Labels WHERE ID = $3 $$;

CREATE OR REPLACE FUNCTION getInternalLabelListByCustID(CustID text, Dept text DEFAULT NULL)
    RETURNS TABLE ("KPIID" int, "KPIMode" varchar, "Values" varchar)
LANGUAGE sql AS $$
    SELECT ID, NULL, Data FROM InternalLabels
    WHERE CustID = $1 AND ($2 IS NULL OR ProductID = $2) ORDER BY ID $$;

CREATE OR REPLACE FUNCTION CreateNewInternalLabel(CustID text, ProdID text, Data text) RETURNS void
LANGUAGE sql AS $$ INSERT INTO InternalLabels (CustID, ProductID, Data) VALUES ($1, $2, $3) $$;

CREATE OR REPLACE FUNCTION UpdateInternalLabel(CustID text, ProdID text, Data text, ID int) RETURNS void
LANGUAGE sql AS $$ UPDATE InternalLabels SET CustID = $1, ProductID = $2, Data = $3 WHERE ID = $4 $$;

CREATE OR REPLACE FUNCTION InternalLabelDelete(ID int) RETURNS void
LANGUAGE sql AS $$ DELETE FROM InternalLabels WHERE ID = $1 $$;

-- Message log (DBMessageLog); AddMsgLog returns the new entry's id.
-- A request's user agent, host and address may be absent: those parameters default to null.
CREATE OR REPLACE FUNCTION AddMsgLog(Module text, MsgType text, UserName text, ServerName text, UserAgent text DEFAULT NULL,
    MachineDNS text DEFAULT NULL, UserIP text DEFAULT NULL, Auth text DEFAULT NULL, Msg text DEFAULT NULL) RETURNS int
LANGUAGE sql AS $$
    INSERT INTO MessageLog (Module, MsgType, UserName, ServerName, UserAgent, MachineDNS, UserIP, Auth, Msg)
    VALUES ($1, $2, $3, $4, $5, $6, $7, $8, $9) RETURNING ID $$;

-- MsgType -1: every entry.
CREATE OR REPLACE FUNCTION ds_GetAllLog(MsgType int) RETURNS TABLE ("ID" int, "LogDate" timestamp, "Module" varchar,
    "MsgType" varchar, "UserName" varchar, "ServerName" varchar, "UserAgent" varchar, "MachineDNS" varchar,
    "UserIP" varchar, "Auth" varchar, "Msg" varchar)
LANGUAGE sql AS $$
    SELECT ID, LogDate, Module, MsgType, UserName, ServerName, UserAgent, MachineDNS, UserIP, Auth, Msg
    FROM MessageLog WHERE $1 = -1 OR MsgType = $1::text ORDER BY ID DESC $$;
