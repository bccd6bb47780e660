-- Project database version 1 to 2.
UPDATE ProjectVersion SET DatabaseVersion = 2;
