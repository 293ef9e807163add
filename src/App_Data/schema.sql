CREATE TABLE Page (Id INTEGER PRIMARY KEY, Name TEXT NOT NULL UNIQUE, Title TEXT, Text TEXT, Email1 TEXT, Email2 TEXT, Email3 TEXT);
CREATE TABLE Brand (Id INTEGER PRIMARY KEY, Title TEXT, Text TEXT);
CREATE TABLE Branch (Id INTEGER PRIMARY KEY, BrandId INTEGER NOT NULL REFERENCES Brand (Id), Title TEXT, Address TEXT, Phone TEXT);
CREATE TABLE Award (Id INTEGER PRIMARY KEY, Title TEXT, Text TEXT);
CREATE TABLE Topic (Id INTEGER PRIMARY KEY, Title TEXT);
CREATE TABLE News (Id INTEGER PRIMARY KEY, TopicId INTEGER REFERENCES Topic (Id), Title TEXT, Text TEXT, PublishDate DATETIME NOT NULL, ShowOnHomePage BOOLEAN NOT NULL DEFAULT 0);
CREATE TABLE Media (Id INTEGER PRIMARY KEY, Name TEXT, OriginalName TEXT, MediaType INTEGER NOT NULL, Link TEXT);
CREATE TABLE AboutUsMedia (Id INTEGER PRIMARY KEY, Name TEXT, MediaType INTEGER NOT NULL, Link TEXT);
CREATE TABLE Instagram (Id INTEGER PRIMARY KEY, Caption TEXT, Text TEXT, ImgLink TEXT, Link TEXT, IsVideo BOOLEAN NOT NULL);

INSERT INTO Page (Name, Title) VALUES ('Index', 'Fenlebex'), ('AboutUs', 'About us'), ('Awards', 'Awards'), ('Brands', 'Brands'),
    ('Gallery', 'Gallery'), ('News', 'News'), ('Footer', 'Fenlebex');
INSERT INTO Page (Name, Title, Email1, Email2, Email3) VALUES ('Inquire', 'Inquire', 'careers@fenlebex.example', 'franchise@fenlebex.example', 'care@fenlebex.example');
