INSERT INTO dbo.tb_month VALUES (2, 'February'), (3, 'March');
INSERT INTO dbo.tb_target VALUES (1, 3, 500, 1), (2, 3, 800, 1);
INSERT INTO dbo.tb_tar VALUES (1, 3, 2710, 10, 0, 0, 0, 0, 0, 0), (2, 3, 1600, 10, 0, 0, 0, 0, 0, 0);
