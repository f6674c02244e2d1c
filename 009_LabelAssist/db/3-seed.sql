-- Seed data: the role Admin with every permission and one approved admin user (admin / admin).
INSERT INTO Roles (RoleName, Description, AddLabel, AddCustomer, AddProduct, Printing, UpdateLabel,
    UpdateProduct, UpdateCustomer, LPSStatus, Permission)
VALUES ('Admin', 'Administrator: every permission', true, true, true, true, true, true, true, true, 255)
ON CONFLICT (RoleName) DO NOTHING;

INSERT INTO Users (UserName, Password, FirstName, LastName, Occupation, Email, Approved)
VALUES ('admin', 'admin', 'Site', 'Administrator', 'Administrator', 'admin@localhost', true)
ON CONFLICT (UserName) DO NOTHING;

INSERT INTO UserRoles (UserName, RoleName) VALUES ('admin', 'Admin') ON CONFLICT DO NOTHING;
