-- Schema of the client database (ClientEntities), as ClientModel.ssdl describes it.
-- sqlite3 Client.sqlite < Client.sql
CREATE TABLE tblOnlineMachines (
  "PrinterUniqueId" nvarchar NOT NULL,
  "HostName" nvarchar,
  "IP" nvarchar,
  "DisplayName" nvarchar,
  "DefaultComputer" int NOT NULL,
  "SyncEnabled" bit NOT NULL,
  "ServiceVersionNumber" nvarchar,
  "EmbeddedSoftwareVersion" nvarchar,
  "EmbeddedIpAddress" nvarchar,
  "JmServerVersion" nvarchar,
  PRIMARY KEY ("PrinterUniqueId")
);
CREATE TABLE tblCustomPalettes (
  "CustomPalettesId" int NOT NULL,
  "Name" nvarchar,
  PRIMARY KEY ("CustomPalettesId")
);
CREATE TABLE tblCustomPalettesMaterials (
  "CustomPalettesMaterialsId" int NOT NULL,
  "CustomPalettesId" int NOT NULL,
  "ResinId" int NOT NULL,
  "Name" nvarchar,
  "ResinTypeStr" nvarchar,
  "RedStr" nvarchar,
  "GreenStr" nvarchar,
  "BlueStr" nvarchar,
  "AlphaStr" nvarchar,
  PRIMARY KEY ("CustomPalettesMaterialsId"),
  FOREIGN KEY ("CustomPalettesId") REFERENCES tblCustomPalettes("CustomPalettesId")
);
CREATE TABLE tblEnumsOrders (
  "EnumTypeName" nvarchar NOT NULL,
  "EnumField" nvarchar NOT NULL,
  "EnumFieldOrder" int NOT NULL,
  PRIMARY KEY ("EnumTypeName", "EnumField")
);
CREATE TABLE tblOfflineMachines (
  "TypeId" int NOT NULL,
  "TypeName" nvarchar,
  "SupportedInVersion" nvarchar,
  "DisplayName" nvarchar,
  "TrayPath" nvarchar,
  PRIMARY KEY ("TypeId")
);
CREATE TABLE tblUsers (
  "Id" int NOT NULL,
  "Name" nvarchar,
  PRIMARY KEY ("Id")
);
CREATE TABLE tblGroupMaterials (
  "MaterialOriginGroupId" int NOT NULL,
  "MaterialOriginGroup" int NOT NULL,
  "TitleName" nvarchar,
  "DisplayName" nvarchar,
  "SupprtedePrinterModes" int NOT NULL,
  "OrderBy" int NOT NULL,
  PRIMARY KEY ("MaterialOriginGroupId")
);
CREATE TABLE tblMissingTerms (
  "Culture" nvarchar NOT NULL,
  "Key" nvarchar NOT NULL,
  "Value" nvarchar,
  PRIMARY KEY ("Culture", "Key")
);
CREATE TABLE tblPreferences (
  "Id" int NOT NULL,
  "MachineTypeId" int NOT NULL,
  "UserId" int NOT NULL,
  "Key" nvarchar,
  "Value" real NOT NULL,
  PRIMARY KEY ("Id"),
  FOREIGN KEY ("MachineTypeId") REFERENCES tblOfflineMachines("TypeId"),
  FOREIGN KEY ("UserId") REFERENCES tblUsers("Id")
);
CREATE TABLE tblRecentTrays (
  "Id" int NOT NULL,
  "TrayName" nvarchar,
  "TrayFullPath" nvarchar,
  "PrinterTypeId" int NOT NULL,
  "OnlinePrinterUniqueId" nvarchar,
  "InsertDateTime" datetime NOT NULL,
  PRIMARY KEY ("Id"),
  FOREIGN KEY ("PrinterTypeId") REFERENCES tblOfflineMachines("TypeId"),
  FOREIGN KEY ("OnlinePrinterUniqueId") REFERENCES tblOnlineMachines("PrinterUniqueId")
);
CREATE TABLE tblSettings (
  "Name" nvarchar NOT NULL,
  "Value" nvarchar,
  PRIMARY KEY ("Name")
);
CREATE TABLE tblTerms (
  "Culture" nvarchar NOT NULL,
  "Key" nvarchar NOT NULL,
  "Value" nvarchar,
  "InsertDatetime" datetime NOT NULL,
  PRIMARY KEY ("Culture", "Key")
);
CREATE TABLE tblViews (
  "MachineTypeId" int NOT NULL,
  "UserId" int NOT NULL,
  "AssemblyName" nvarchar,
  "ViewModelExportName" nvarchar,
  "DataTemplateName" nvarchar,
  "Id" int NOT NULL,
  PRIMARY KEY ("Id"),
  FOREIGN KEY ("MachineTypeId") REFERENCES tblOfflineMachines("TypeId"),
  FOREIGN KEY ("UserId") REFERENCES tblUsers("Id")
);
