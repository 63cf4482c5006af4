-- RMM5: the point-of-sale database, with the columns that the reports read.
CREATE TABLE dbo.BranchsTable (ID int NOT NULL PRIMARY KEY, Name nvarchar(100) NULL);
CREATE TABLE dbo.KitchBrchImgSiz (BranchId int NOT NULL);
CREATE TABLE dbo.KitchSalTypes (Id int NOT NULL PRIMARY KEY, AraName nvarchar(100) NULL, ComisPerc float NULL, AffbySal int NULL, ExpAccMstrType int NULL);
CREATE TABLE dbo.KitchInvTypes (InvType int NOT NULL PRIMARY KEY, Name nvarchar(100) NULL);
CREATE TABLE dbo.KitchPOSH (SysSeq int NOT NULL PRIMARY KEY, BranchId int NOT NULL, SalType int NULL, InvType int NULL, Dt datetime NOT NULL, Gross float NULL, Tax float NULL, Net float NULL, ExtAmt float NULL, DiscAmt float NULL);
CREATE TABLE dbo.KitchPOSB (SysSeq int NOT NULL, Item int NOT NULL, Qty float NULL, Amt float NULL);
CREATE TABLE dbo.KitchMeals (MealId int NOT NULL PRIMARY KEY, Name nvarchar(100) NULL, CatId int NULL, CategQty float NULL);
CREATE TABLE dbo.KitchCat (Id int NOT NULL PRIMARY KEY, Name nvarchar(100) NULL, Parent int NULL);
