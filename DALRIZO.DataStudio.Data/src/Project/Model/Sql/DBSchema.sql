-- Project database, version 2. Table name = model class name; every Id is assigned by the
-- application (ProjectNextIdController). The columns of DataRecord, SensorOutput,
-- ParameterSession and ParameterValue are in the order of their positional inserts.
-- Rows below a DataSession are removed with it (ON DELETE CASCADE).

CREATE TABLE ProjectVersion (
    Id INTEGER PRIMARY KEY,
    ProjectName TEXT,
    ProjectDescription TEXT,
    DatabaseVersion INTEGER,
    CreationTimestamp DATETIME
);

CREATE TABLE StatusElement (
    Id INTEGER PRIMARY KEY,
    Code INTEGER,
    Level INTEGER,
    Description TEXT
);

CREATE TABLE Configuration (
    Id INTEGER PRIMARY KEY,
    Time DATETIME,
    ConfigurationId TEXT
);

CREATE TABLE ConfigurationNode (
    Id INTEGER PRIMARY KEY,
    NodeConfigId TEXT,
    Description TEXT,
    ProdName TEXT,
    ProdNo TEXT,
    SerialNo TEXT,
    NodeTypeId INTEGER,
    Configuration_id INTEGER REFERENCES Configuration(Id) ON DELETE CASCADE
);

CREATE TABLE ConfigurationCategory (
    Id INTEGER PRIMARY KEY,
    CategoryId INTEGER,
    Description TEXT
);

CREATE TABLE ConfigurationPropertyCategory (
    Id INTEGER PRIMARY KEY,
    PropertyCategoryId INTEGER,
    Description TEXT
);

CREATE TABLE ConfigurationProperty (
    Id INTEGER PRIMARY KEY,
    PropertyId INTEGER,
    Description TEXT,
    DataType TEXT,
    Format TEXT,
    Unit TEXT,
    RangeMin TEXT,
    RangeMax TEXT,
    ConfigurationCategory_id INTEGER REFERENCES ConfigurationCategory(Id),
    ConfigurationPropertyCategory_id INTEGER REFERENCES ConfigurationPropertyCategory(Id),
    ConfigurationNode_id INTEGER REFERENCES ConfigurationNode(Id) ON DELETE CASCADE
);

CREATE TABLE ConfigurationPropertyValue (
    Id INTEGER PRIMARY KEY,
    ValueIndex INTEGER,
    Value TEXT,
    ConfigurationProperty_id INTEGER REFERENCES ConfigurationProperty(Id) ON DELETE CASCADE
);

CREATE TABLE DeviceDefinition (
    Id INTEGER PRIMARY KEY,
    DeviceId TEXT,
    SerialNumber TEXT,
    ProductNumber TEXT,
    ProductName TEXT
);

CREATE TABLE DeviceSession (
    Id INTEGER PRIMARY KEY,
    SessionId TEXT,
    Description TEXT,
    ProtocolVersion REAL,
    DeviceDefinition_id INTEGER REFERENCES DeviceDefinition(Id),
    Configuration_id INTEGER NULL REFERENCES Configuration(Id) ON DELETE SET NULL
);

CREATE TABLE StaticSystemParameter (
    Id INTEGER PRIMARY KEY,
    SystemParameterId INTEGER,
    Description TEXT,
    DataType TEXT,
    Format TEXT,
    Unit TEXT,
    RangeMin TEXT,
    RangeMax TEXT,
    Value TEXT,
    DeviceSession_id INTEGER REFERENCES DeviceSession(Id) ON DELETE CASCADE
);

CREATE TABLE DataSession (
    Id INTEGER PRIMARY KEY,
    SessionId TEXT,
    GroupId INTEGER NULL,
    GroupDescription TEXT,
    DeviceSession_id INTEGER REFERENCES DeviceSession(Id),
    Alias TEXT
);

CREATE TABLE DataRecord (
    Id INTEGER PRIMARY KEY,
    RecordNumber INTEGER,
    Timestamp DATETIME,
    DeviceMessageTimestamp DATETIME,
    DataSession_id INTEGER REFERENCES DataSession(Id) ON DELETE CASCADE,
    StatusElement_id INTEGER NULL REFERENCES StatusElement(Id)
);

CREATE TABLE SensorDefinition (
    Id INTEGER PRIMARY KEY,
    SensorId TEXT,
    SerialNumber TEXT,
    ProductNumber TEXT,
    ProductName TEXT,
    IsVirtual INTEGER NULL,
    NodeTypeId INTEGER NULL
);

CREATE TABLE SensorSession (
    Id INTEGER PRIMARY KEY,
    Description TEXT,
    Address TEXT,
    ProtocolVersion TEXT,
    VerticalPosition TEXT,
    DataSession_id INTEGER REFERENCES DataSession(Id) ON DELETE CASCADE,
    SensorDefinition_id INTEGER REFERENCES SensorDefinition(Id)
);

CREATE TABLE SensorConfiguration (
    Id INTEGER PRIMARY KEY,
    SensorSession_id INTEGER REFERENCES SensorSession(Id) ON DELETE CASCADE,
    ConfigurationNode_id INTEGER REFERENCES ConfigurationNode(Id) ON DELETE CASCADE
);

CREATE TABLE SensorOutput (
    Id INTEGER PRIMARY KEY,
    TimeOffset REAL NULL,
    SensorSession_id INTEGER REFERENCES SensorSession(Id) ON DELETE CASCADE,
    DataRecord_id INTEGER REFERENCES DataRecord(Id) ON DELETE CASCADE,
    StatusElement_id INTEGER NULL REFERENCES StatusElement(Id)
);

CREATE TABLE ParameterSession (
    Id INTEGER PRIMARY KEY,
    ParameterId TEXT,
    ParameterType INTEGER,
    Description TEXT,
    DataType TEXT,
    Format TEXT,
    Unit TEXT,
    RangeMin REAL,
    RangeMax REAL,
    SensorSession_id INTEGER REFERENCES SensorSession(Id) ON DELETE CASCADE,
    VectorDimension INTEGER,
    TimeSeriesSamplingInterval REAL,
    TimeSeriesNumberOfSamples INTEGER,
    SpectrumFrequencyStart REAL,
    SpectrumFrequencyResolution REAL,
    SpectrumFrequencyUnit TEXT,
    SpectrumSize INTEGER
);

CREATE TABLE ParameterValue (
    Id INTEGER PRIMARY KEY,
    ArrayIndex INTEGER NULL,
    Value REAL,
    TimeOffset REAL NULL,
    ParameterSession_id INTEGER REFERENCES ParameterSession(Id) ON DELETE CASCADE,
    SensorOutput_id INTEGER REFERENCES SensorOutput(Id) ON DELETE CASCADE,
    StatusElement_id INTEGER NULL REFERENCES StatusElement(Id)
);

CREATE TABLE ProfileSession (
    Id INTEGER PRIMARY KEY,
    ParameterId TEXT,
    Description TEXT,
    SensorSession_id INTEGER REFERENCES SensorSession(Id) ON DELETE CASCADE
);

CREATE TABLE ProfileOutput (
    Id INTEGER PRIMARY KEY,
    SensorOutput_id INTEGER REFERENCES SensorOutput(Id) ON DELETE CASCADE,
    ProfileSession_id INTEGER REFERENCES ProfileSession(Id) ON DELETE CASCADE,
    StatusElement_id INTEGER NULL REFERENCES StatusElement(Id)
);

CREATE TABLE ColumnSession (
    Id INTEGER PRIMARY KEY,
    ColumnIndex INTEGER,
    SurfaceReferred INTEGER,
    ColumnStart REAL,
    NumberOfCells INTEGER,
    CellSize REAL,
    CellOverlap REAL,
    ProfileSession_id INTEGER REFERENCES ProfileSession(Id) ON DELETE CASCADE
);

CREATE TABLE ColumnOutput (
    Id INTEGER PRIMARY KEY,
    ColumnSession_id INTEGER REFERENCES ColumnSession(Id) ON DELETE CASCADE,
    ProfileOutput_id INTEGER REFERENCES ProfileOutput(Id) ON DELETE CASCADE,
    StatusElement_id INTEGER NULL REFERENCES StatusElement(Id)
);

CREATE TABLE CellParameterSession (
    Id INTEGER PRIMARY KEY,
    ParameterId TEXT,
    Description TEXT,
    DataType TEXT,
    Format TEXT,
    Unit TEXT,
    RangeMin REAL,
    RangeMax REAL,
    ColumnSession_id INTEGER REFERENCES ColumnSession(Id) ON DELETE CASCADE
);

CREATE TABLE CellParameterValue (
    Id INTEGER PRIMARY KEY,
    CellIndex INTEGER,
    Value REAL,
    TimeOffset REAL NULL,
    CellParameterSession_id INTEGER REFERENCES CellParameterSession(Id) ON DELETE CASCADE,
    ColumnOutput_id INTEGER REFERENCES ColumnOutput(Id) ON DELETE CASCADE,
    StatusElement_id INTEGER NULL REFERENCES StatusElement(Id)
);

CREATE TABLE TagDefinition (
    Id INTEGER PRIMARY KEY,
    TagName TEXT,
    ReadOnly INTEGER,
    Color INTEGER
);

CREATE TABLE TagDefinitionDataRecord (
    Id INTEGER PRIMARY KEY,
    TagDefinition_id INTEGER REFERENCES TagDefinition(Id) ON DELETE CASCADE,
    DataRecord_id INTEGER REFERENCES DataRecord(Id) ON DELETE CASCADE
);

CREATE TABLE TagDefinitionSensorOutput (
    Id INTEGER PRIMARY KEY,
    TagDefinition_id INTEGER REFERENCES TagDefinition(Id) ON DELETE CASCADE,
    SensorOutput_id INTEGER REFERENCES SensorOutput(Id) ON DELETE CASCADE
);

CREATE TABLE TagDefinitionParameterValue (
    Id INTEGER PRIMARY KEY,
    TagDefinition_id INTEGER REFERENCES TagDefinition(Id) ON DELETE CASCADE,
    ParameterValue_id INTEGER REFERENCES ParameterValue(Id) ON DELETE CASCADE
);

CREATE TABLE TagDefinitionCellParameterValue (
    TagDefinition_Id INTEGER REFERENCES TagDefinition(Id) ON DELETE CASCADE,
    CellParameterValue_id INTEGER REFERENCES CellParameterValue(Id) ON DELETE CASCADE
);

-- Indexes for the queries and for the cascading deletes.
CREATE INDEX IX_DataRecord_Session ON DataRecord(DataSession_id, RecordNumber);
CREATE INDEX IX_DataRecord_Timestamp ON DataRecord(Timestamp);
CREATE INDEX IX_SensorSession_Session ON SensorSession(DataSession_id);
CREATE INDEX IX_SensorConfiguration_Sensor ON SensorConfiguration(SensorSession_id);
CREATE INDEX IX_SensorOutput_Record ON SensorOutput(DataRecord_id);
CREATE INDEX IX_SensorOutput_Sensor ON SensorOutput(SensorSession_id);
CREATE INDEX IX_ParameterSession_Sensor ON ParameterSession(SensorSession_id);
CREATE INDEX IX_ParameterValue_Parameter ON ParameterValue(ParameterSession_id);
CREATE INDEX IX_ParameterValue_Output ON ParameterValue(SensorOutput_id);
CREATE INDEX IX_ProfileSession_Sensor ON ProfileSession(SensorSession_id);
CREATE INDEX IX_ProfileOutput_Output ON ProfileOutput(SensorOutput_id);
CREATE INDEX IX_ColumnSession_Profile ON ColumnSession(ProfileSession_id);
CREATE INDEX IX_ColumnOutput_Profile ON ColumnOutput(ProfileOutput_id);
CREATE INDEX IX_CellParameterValue_Column ON CellParameterValue(ColumnOutput_id);
CREATE INDEX IX_TagDataRecord_Record ON TagDefinitionDataRecord(DataRecord_id);
CREATE INDEX IX_TagDataRecord_Tag ON TagDefinitionDataRecord(TagDefinition_id);
CREATE INDEX IX_TagSensorOutput_Output ON TagDefinitionSensorOutput(SensorOutput_id);
CREATE INDEX IX_TagSensorOutput_Tag ON TagDefinitionSensorOutput(TagDefinition_id);
CREATE INDEX IX_TagParameterValue_Value ON TagDefinitionParameterValue(ParameterValue_id);
CREATE INDEX IX_TagParameterValue_Tag ON TagDefinitionParameterValue(TagDefinition_id);

-- One row per parameter value, ordered record, sensor, parameter, array index (the CSV export
-- reads it in this order).
CREATE VIEW ParameterValueSummaryView AS
SELECT
    dr.Id AS DataRecordId,
    dr.DataSession_id AS DataSession_id,
    so.SensorSession_id AS SensorSession_id,
    pv.ParameterSession_id AS ParameterSession_id,
    dr.RecordNumber AS RecordNumber,
    dr.Timestamp AS Timestamp,
    pv.ArrayIndex AS ArrayIndex,
    pv.Value AS Value,
    dr.StatusElement_id AS DataRecordStatusElementId,
    so.StatusElement_id AS SensorOutputStatusElementId,
    pv.StatusElement_id AS ParameterValueStatusElementId,
    so.TimeOffset AS SensorTimeOffset,
    pv.TimeOffset AS ValueTimeOffset,
    pv.Id AS ParameterValueId,
    so.Id AS SensorOutputId,
    ss.Description AS SensorDescription
FROM ParameterValue AS pv
INNER JOIN SensorOutput AS so ON so.Id = pv.SensorOutput_id
INNER JOIN DataRecord AS dr ON dr.Id = so.DataRecord_id
INNER JOIN SensorSession AS ss ON ss.Id = so.SensorSession_id
ORDER BY dr.RecordNumber, so.SensorSession_id, pv.ParameterSession_id, pv.ArrayIndex;

-- The same rows plus the comma-separated TagDefinition ids of each value (NULL when untagged).
CREATE VIEW ParameterValueSummaryViewWithTags AS
SELECT
    v.*,
    (SELECT group_concat(t.TagDefinition_id) FROM TagDefinitionParameterValue AS t
     WHERE t.ParameterValue_id = v.ParameterValueId) AS ParameterValueTags
FROM ParameterValueSummaryView AS v;

CREATE VIEW SensorSessionsView AS
SELECT
    ss.Id AS Id,
    ss.Description AS Description,
    sd.NodeTypeId AS NodeTypeId,
    sd.ProductNumber AS ProductNumber,
    sd.ProductName AS ProductName,
    ss.DataSession_id AS DataSession_id
FROM SensorSession AS ss
INNER JOIN SensorDefinition AS sd ON sd.Id = ss.SensorDefinition_id;

CREATE VIEW ParameterSessionValues AS
SELECT
    dr.RecordNumber AS RecordNumber,
    pv.Value AS Value,
    dr.Timestamp AS Timestamp,
    so.TimeOffset AS SensorOffset,
    pv.TimeOffset AS ValueOffset,
    pv.ParameterSession_id AS ParameterSession_id
FROM ParameterValue AS pv
INNER JOIN SensorOutput AS so ON so.Id = pv.SensorOutput_id
INNER JOIN DataRecord AS dr ON dr.Id = so.DataRecord_id;

-- System tags (ReadOnly = 1); their ids are the DataRecordTag values used by the import.
INSERT INTO TagDefinition (Id, TagName, ReadOnly, Color) VALUES (1, 'All', 1, 4286611584);
INSERT INTO TagDefinition (Id, TagName, ReadOnly, Color) VALUES (2, 'IsGood', 1, 4278222848);
