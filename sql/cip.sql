-- CIP-E database for MariaDB: schema and seed data.
-- Load into an empty database, e.g.: mariadb cip < sql/cip.sql

CREATE TABLE Properties (
  Property VARCHAR(100) NOT NULL PRIMARY KEY,
  Value TEXT NULL
);

INSERT INTO Properties (Property, Value) VALUES
  ('Database Version', '4.002'),
  ('Database Type', 'Standard'),
  ('ComponentPartNumberField', 'PART_NUMBER'),
  ('ManufacturerNameField', 'Manufacturer'),
  ('ManufacturerPartNumberField', 'Manufacturer PN'),
  ('IncrementalPartNumberEnabled', 'True'),
  ('PartNumberPrefix', 'PN'),
  ('PartNumberWidth', '8'),
  ('PNSortDirection', 'Ascending'),
  ('ImportExportSeparator', ','),
  ('FarnellCustomerCountry', 'US'),
  ('DigiKeyCustomerSite', 'US'),
  ('DigiKeyCustomerLanguage', 'EN'),
  ('MouserCountry', 'US'),
  ('MouserCurrency', 'USDu'),
  ('MouserLanguage', 'en-US');

-- The configuration: which tables and fields CIP shows.
CREATE TABLE CIPInformationTables (
  TableID VARCHAR(64) NOT NULL PRIMARY KEY,
  DisplayName VARCHAR(100) NOT NULL DEFAULT '',
  Type VARCHAR(40) NOT NULL,
  UsesTable BOOL NOT NULL DEFAULT 0
);

CREATE TABLE CIPInformationFields (
  TableID VARCHAR(64) NOT NULL,
  ColumnID VARCHAR(64) NOT NULL,
  DisplayName VARCHAR(100) NOT NULL DEFAULT '',
  Type VARCHAR(10) NOT NULL DEFAULT 'Text',
  Size INT NOT NULL DEFAULT 50,
  `Order` INT NOT NULL DEFAULT 0,
  IsKey BOOL NOT NULL DEFAULT 0,
  IsEditable BOOL NOT NULL DEFAULT 1,
  IsShown BOOL NOT NULL DEFAULT 1,
  IsSearchable BOOL NOT NULL DEFAULT 1,
  AllowsNull BOOL NOT NULL DEFAULT 1,
  AllowsRules BOOL NOT NULL DEFAULT 0,
  IsUserEditable BOOL NOT NULL DEFAULT 1,
  PRIMARY KEY (TableID, ColumnID)
);

INSERT INTO CIPInformationTables (TableID, DisplayName, Type, UsesTable) VALUES
  ('Capacitors', 'Capacitors', 'Component', 0),
  ('Resistors', 'Resistors', 'Component', 0),
  ('ICs', 'Integrated Circuits', 'Component', 0),
  ('ManufacturerParts', 'Manufacturer Parts', 'Manufacturer', 1),
  ('ComponentManufacturerParts', 'ComponentManufacturerParts', 'ComponentManufacturerPart', 0);

INSERT INTO CIPInformationFields (TableID, ColumnID, DisplayName, Type, Size, `Order`, IsKey, IsEditable, IsShown, IsSearchable, AllowsNull, AllowsRules, IsUserEditable)
SELECT t.TableID, f.ColumnID, f.DisplayName, f.Type, f.Size, f.Ord, f.IsKey, 1, 1, 1, 1 - f.IsKey, f.AllowsRules, 1 - f.IsKey
FROM CIPInformationTables t
CROSS JOIN (
  SELECT 'PART_NUMBER' AS ColumnID, 'Part Number' AS DisplayName, 'Text' AS Type, 50 AS Size, 0 AS Ord, 1 AS IsKey, 0 AS AllowsRules
  UNION ALL SELECT 'Part Type', '', 'Text', 50, 1, 0, 1
  UNION ALL SELECT 'Value', '', 'Text', 50, 2, 0, 1
  UNION ALL SELECT 'Description', '', 'Text', 255, 3, 0, 1
  UNION ALL SELECT 'Schematic Part', '', 'Text', 255, 4, 0, 1
  UNION ALL SELECT 'PCB Footprint', '', 'Text', 255, 5, 0, 1
  UNION ALL SELECT 'Datasheet', '', 'Link', 255, 6, 0, 0
  UNION ALL SELECT 'Last Update', '', 'Text', 50, 7, 0, 0
) f
WHERE t.Type = 'Component';

INSERT INTO CIPInformationFields (TableID, ColumnID, DisplayName, Type, Size, `Order`, IsKey, IsEditable, IsShown, IsSearchable, AllowsNull, AllowsRules, IsUserEditable) VALUES
  ('ManufacturerParts', 'Manufacturer', '', 'Text', 100, 0, 1, 1, 1, 1, 0, 0, 0),
  ('ManufacturerParts', 'Manufacturer PN', '', 'Text', 100, 1, 1, 1, 1, 1, 0, 0, 0),
  ('ManufacturerParts', 'Distributor', '', 'Text', 50, 2, 0, 1, 1, 1, 1, 0, 1),
  ('ManufacturerParts', 'Distributor PN', '', 'Text', 50, 3, 0, 1, 1, 1, 1, 0, 1),
  ('ManufacturerParts', 'Description', 'Manufacturer Description', 'Text', 255, 4, 0, 1, 1, 1, 1, 0, 1),
  ('ManufacturerParts', 'Unit Price', '', 'Text', 50, 5, 0, 1, 1, 1, 1, 0, 1),
  ('ManufacturerParts', 'Quantity On Hand', '', 'Text', 50, 6, 0, 1, 1, 1, 1, 0, 1),
  ('ManufacturerParts', 'Datasheet URL', '', 'Link', 255, 7, 0, 1, 1, 1, 1, 0, 1),
  ('ComponentManufacturerParts', 'Preferred', '', 'Text', 10, 0, 0, 1, 1, 0, 1, 0, 1);

-- The tables the configuration describes.
CREATE TABLE Capacitors (
  PART_NUMBER VARCHAR(50) NOT NULL PRIMARY KEY,
  `Part Type` VARCHAR(50) NULL,
  `Value` VARCHAR(50) NULL,
  Description VARCHAR(255) NULL,
  `Schematic Part` VARCHAR(255) NULL,
  `PCB Footprint` VARCHAR(255) NULL,
  Datasheet VARCHAR(255) NULL,
  `Last Update` VARCHAR(50) NULL
);
CREATE TABLE Resistors LIKE Capacitors;
CREATE TABLE ICs LIKE Capacitors;

CREATE TABLE ManufacturerParts (
  Manufacturer VARCHAR(100) NOT NULL,
  `Manufacturer PN` VARCHAR(100) NOT NULL,
  Distributor VARCHAR(50) NULL,
  `Distributor PN` VARCHAR(50) NULL,
  Description VARCHAR(255) NULL,
  `Unit Price` VARCHAR(50) NULL,
  `Quantity On Hand` VARCHAR(50) NULL,
  `Datasheet URL` VARCHAR(255) NULL,
  PRIMARY KEY (Manufacturer, `Manufacturer PN`)
);

CREATE TABLE ComponentManufacturerParts (
  PART_NUMBER VARCHAR(50) NOT NULL,
  Manufacturer VARCHAR(100) NOT NULL,
  `Manufacturer PN` VARCHAR(100) NOT NULL,
  Preferred VARCHAR(10) NULL,
  LinkOrder INT NOT NULL AUTO_INCREMENT UNIQUE,
  PRIMARY KEY (PART_NUMBER, Manufacturer, `Manufacturer PN`)
);

-- Users, roles and their permissions (CIPODBCMembershipProvider, CIPODBCRoleProvider).
CREATE TABLE Users (
  UserName VARCHAR(100) NOT NULL PRIMARY KEY,
  Email VARCHAR(255) NULL,
  PasswordHash VARCHAR(100) NOT NULL,
  PasswordSalt VARCHAR(100) NOT NULL,
  Comment TEXT NULL,
  IsApproved BOOL NOT NULL DEFAULT 1,
  IsLockedOut BOOL NOT NULL DEFAULT 0,
  IsLoggedOn BOOL NOT NULL DEFAULT 0,
  InsertNotify BOOL NOT NULL DEFAULT 0,
  UpdateNotify BOOL NOT NULL DEFAULT 0,
  DeleteNotify BOOL NOT NULL DEFAULT 0,
  CreationDate DATETIME NULL,
  LastLoginDate DATETIME NULL,
  LastActivityDate DATETIME NULL,
  LastPasswordChangedDate DATETIME NULL,
  LastLockoutDate DATETIME NULL
);

CREATE TABLE Roles (
  RoleName VARCHAR(100) NOT NULL PRIMARY KEY
);

CREATE TABLE UsersInRoles (
  UserName VARCHAR(100) NOT NULL,
  RoleName VARCHAR(100) NOT NULL,
  PRIMARY KEY (UserName, RoleName)
);

CREATE TABLE RolePermissions (
  RoleName VARCHAR(100) NOT NULL,
  Permission VARCHAR(100) NOT NULL,
  PRIMARY KEY (RoleName, Permission)
);

-- The first administrator; its password is in README.md.
INSERT INTO Users (UserName, Email, PasswordHash, PasswordSalt, CreationDate, LastPasswordChangedDate)
  VALUES ('admin', 'admin@localhost', 'YfaQWNu8zcitLle6O3jU+5zuLTns5CvQHkHDlA5I2CA=', 'c2VlZC1zYWx0LWFkbWluIQ==', NOW(), NOW());
INSERT INTO Roles (RoleName) VALUES ('Admin');
INSERT INTO UsersInRoles (UserName, RoleName) VALUES ('admin', 'Admin');
INSERT INTO RolePermissions (RoleName, Permission) VALUES
  ('Admin', 'CreateTMPParts'),
  ('Admin', 'EditTMPParts'),
  ('Admin', 'DeleteTMPParts'),
  ('Admin', 'CreateFormalParts'),
  ('Admin', 'EditFormalParts'),
  ('Admin', 'DeleteFormalParts'),
  ('Admin', 'AddManufacturerParts'),
  ('Admin', 'EditManufacturerParts'),
  ('Admin', 'DeleteManufacturerParts'),
  ('Admin', 'CreateGlobalSearches'),
  ('Admin', 'UserAdmin'),
  ('Admin', 'DefineRoles'),
  ('Admin', 'SetRules'),
  ('Admin', 'LoadLicense'),
  ('Admin', 'EmailNotification'),
  ('Admin', 'IncrementPNFormat'),
  ('Admin', 'CustomizeUserEditableFields'),
  ('Admin', 'SyncDistributorData'),
  ('Admin', 'ConfigureDistributors');

-- The licence loaded through the login page or AdminLoadLicense.aspx (CIPODBCLicenseManager).
CREATE TABLE License (
  Product VARCHAR(50) NOT NULL,
  Company VARCHAR(255) NOT NULL,
  ConcurrentUsers INT NOT NULL,
  Perpetual BOOL NOT NULL,
  Expiration DATE NOT NULL,
  License VARCHAR(255) NOT NULL
);

-- Saved searches: personal ones under their user, global ones under UserName ''.  Query is the SearchQuery as XML.
CREATE TABLE SavedSearches (
  Name VARCHAR(100) NOT NULL,
  UserName VARCHAR(100) NOT NULL,
  Query TEXT NOT NULL,
  PRIMARY KEY (Name, UserName)
);

CREATE TABLE UserDefaultSearches (
  UserName VARCHAR(100) NOT NULL PRIMARY KEY,
  Name VARCHAR(100) NOT NULL,
  IsGlobal BOOL NOT NULL
);

-- Temporary (TMP) part numbers: who made each, when, and the formal part it was assigned to.
CREATE TABLE TemporaryParts (
  TempPartNumber VARCHAR(50) NOT NULL PRIMARY KEY,
  TableID VARCHAR(64) NULL,
  UserName VARCHAR(100) NULL,
  CreationTime DATETIME NOT NULL,
  AssignedPartNumber VARCHAR(50) NULL,
  AssignedTime DATETIME NULL
);

-- Build rules; RuleTable '' applies to every table.  Rule is the rule's XML.
CREATE TABLE BuildRules (
  RuleID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  RuleTable VARCHAR(64) NOT NULL DEFAULT '',
  RuleField VARCHAR(64) NOT NULL,
  `Rule` TEXT NOT NULL,
  BlockDelimiter VARCHAR(10) NOT NULL DEFAULT ''
);

-- History: one row per version of a component part (Kind 'Component', Key1 = part number) or a manufacturer
-- part (Kind 'Manufacturer', Key1 = manufacturer, Key2 = manufacturer PN), with every field's value.
CREATE TABLE PartHistory (
  HistoryID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Kind VARCHAR(20) NOT NULL,
  Key1 VARCHAR(100) NOT NULL,
  Key2 VARCHAR(100) NOT NULL DEFAULT '',
  UserName VARCHAR(100) NULL,
  ChangeTime DATETIME NOT NULL,
  Action VARCHAR(20) NOT NULL,
  KEY (Kind, Key1, Key2)
);

CREATE TABLE PartHistoryValues (
  HistoryID INT NOT NULL,
  Ord INT NOT NULL,
  Field VARCHAR(64) NOT NULL,
  Value TEXT NULL,
  PRIMARY KEY (HistoryID, Ord)
);

CREATE TABLE AssociationHistory (
  HistoryID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PartNumber VARCHAR(50) NOT NULL,
  Manufacturer VARCHAR(100) NOT NULL,
  ManufacturerPN VARCHAR(100) NOT NULL,
  UserName VARCHAR(100) NULL,
  ChangeTime DATETIME NOT NULL,
  Action VARCHAR(20) NOT NULL,
  KEY (PartNumber)
);

-- Notification e-mail.  No mail server runs here: cip_EmailDistributor stands in for SQL Server's
-- database mail and queues each message, with its recipients, in MailQueue.  The recipients of a type
-- (Insert, Update, Delete) are the preference alias of that type and the users who asked for it.
CREATE TABLE MailQueue (
  MailID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  MailType VARCHAR(20) NOT NULL,
  Recipients TEXT NULL,
  Subject VARCHAR(255) NOT NULL,
  Body TEXT NOT NULL,
  Item VARCHAR(100) NULL,
  QueuedTime DATETIME NOT NULL
);

DELIMITER //
CREATE PROCEDURE cip_EmailDistributor(IN mType VARCHAR(20), IN mSubject VARCHAR(255), IN mBody TEXT, IN mItem VARCHAR(100))
BEGIN
  INSERT INTO MailQueue (MailType, Recipients, Subject, Body, Item, QueuedTime)
  SELECT mType, GROUP_CONCAT(Address SEPARATOR ';'), mSubject, mBody, mItem, NOW()
  FROM (
    SELECT Value AS Address FROM Properties
      WHERE Property = CONCAT(mType, 'Alias') AND IFNULL(Value, '') <> ''
    UNION
    SELECT Email FROM Users
      WHERE IFNULL(Email, '') <> ''
        AND ((mType = 'Insert' AND InsertNotify) OR (mType = 'Update' AND UpdateNotify) OR (mType = 'Delete' AND DeleteNotify))
  ) recipients;
END //
DELIMITER ;
