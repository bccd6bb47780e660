-- Project database version 0 to 1.
UPDATE ProjectVersion SET DatabaseVersion = 1;
