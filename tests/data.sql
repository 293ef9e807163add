-- Test content on top of schema.sql. News dates are relative to the current year.
UPDATE Page SET Text = Name || ' page text' WHERE Name IN ('Index', 'AboutUs', 'Inquire', 'Footer');
INSERT INTO Brand (Id, Title, Text) VALUES (1, 'Zest Grill', 'Grills of the world'), (2, 'Aroma Bistro', 'A small bistro');
INSERT INTO Branch (Id, BrandId, Title, Address, Phone) VALUES (1, 1, 'Zest Center', '1 Main Street', '555-0101'), (2, 2, 'Aroma Port', '2 Sea Road', '555-0202');
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 9)
INSERT INTO Award (Title) SELECT 'Award ' || i || '.' FROM n;
WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 6)
INSERT INTO AboutUsMedia (Name, MediaType) SELECT 'about' || i || '.jpg', 0 FROM n;
INSERT INTO Media (Name, MediaType) VALUES ('slide.jpg', 0);
INSERT INTO Topic (Id, Title) VALUES (1, 'Openings'), (2, 'Events');
INSERT INTO News (Id, TopicId, Title, Text, PublishDate, ShowOnHomePage) VALUES
    (1, 1, 'Old news', 'Last year', strftime('%Y', 'now', '-1 year') || '-06-15 10:00:00', 0),
    (2, 2, 'Chef visit', '', strftime('%Y', 'now') || '-01-03 10:00:00', 1),
    (3, 1, 'New year', '', strftime('%Y', 'now') || '-01-05 10:00:00', 1),
    (4, 2, 'Winter fest', 'Music and food', strftime('%Y', 'now') || '-01-20 10:00:00', 1),
    (5, 1, 'Spring menu', '', strftime('%Y', 'now') || '-02-10 10:00:00', 1),
    (6, 1, 'Quiet news', '', strftime('%Y', 'now') || '-02-20 10:00:00', 0);
