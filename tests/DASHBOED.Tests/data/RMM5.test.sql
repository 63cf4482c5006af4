INSERT INTO dbo.BranchsTable VALUES (1, 'North'), (2, 'South'), (3, 'East');
INSERT INTO dbo.KitchBrchImgSiz VALUES (1), (2);
INSERT INTO dbo.KitchSalTypes VALUES (1, 'Hall', 0, 1, 1), (4, 'App', 0, 1, 1), (5, 'Delivery', 10, 1, 1), (7, 'Staff', 0, 0, 2), (9, 'Guest', 0, 0, 2);
INSERT INTO dbo.KitchInvTypes VALUES (1, 'Cash'), (2, 'Card');
INSERT INTO dbo.KitchPOSH VALUES
 (1, 1, 1, 1, '2024-03-05 10:00:00', 100, 15, 115, 10, 5),
 (2, 1, 4, 2, '2024-03-06 12:00:00', 200, 30, 230, 0, 0),
 (3, 1, 5, 1, '2024-03-07 13:00:00', 50, 7.5, 57.5, 0, 0),
 (4, 1, 7, 1, '2024-03-08 09:00:00', 30, 0, 30, 0, 0),
 (5, 1, 9, 2, '2024-03-09 09:00:00', 20, 0, 20, 0, 0),
 (6, 1, 1, 1, '2024-03-01 00:00:00', 1000, 0, 1000, 0, 0),
 (7, 2, 1, 1, '2024-03-10 11:00:00', 400, 60, 460, 0, 0),
 (8, 2, 7, 1, '2024-03-11 11:00:00', 40, 0, 40, 0, 0);
INSERT INTO dbo.KitchMeals VALUES (10, 'Burger', 21, 1), (11, 'Tea', 31, 2);
INSERT INTO dbo.KitchCat VALUES (20, 'Food', NULL), (21, 'Sandwiches', 20), (30, 'Drinks', NULL), (31, 'Hot', 30);
INSERT INTO dbo.KitchPOSB VALUES (1, 10, 2, 50), (2, 11, 4, 5), (6, 10, 1, 1000);
