-- TARGET: the monthly targets, per branch and month.
CREATE TABLE dbo.tb_month (id int NOT NULL PRIMARY KEY, name_mo nvarchar(50) NULL);
CREATE TABLE dbo.tb_target (id_br int NOT NULL, id_mo int NOT NULL, Amont float NULL, on_h int NULL);
CREATE TABLE dbo.tb_tar (id_br int NOT NULL, id_mo int NOT NULL, Amont float NULL, Mah int NULL, safar int NULL, tawsel int NULL, aoael int NULL, matbh int NULL, easha int NULL, taek int NULL);
