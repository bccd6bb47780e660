-- Application database: recent projects and settings. Ids are assigned by the application.

CREATE TABLE ProjectInfo (
    Id INTEGER PRIMARY KEY,
    Name TEXT,
    Description TEXT,
    Path TEXT,
    LastAccessed DATETIME,
    CreatedTime DATETIME,
    DatasetCount INTEGER
);

CREATE TABLE Setting (
    Id INTEGER PRIMARY KEY,
    Name TEXT,
    Value TEXT
);
