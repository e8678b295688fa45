CREATE TABLE Customer (ID int NOT NULL PRIMARY KEY, Name nvarchar(100) NULL);
