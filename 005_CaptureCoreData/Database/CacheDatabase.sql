-- A cache database of the back end: the structure of each work item, one row a saved version, as the XML of its Api object.

CREATE TABLE IF NOT EXISTS WorkItems (
    WorkItemId CHAR(36) NOT NULL, ItemVersion INT NOT NULL DEFAULT 0, ItemName VARCHAR(255), WorkItemType TINYINT UNSIGNED NOT NULL,
    StructureXml LONGTEXT, SavedDate DATETIME(3) NOT NULL,
    PRIMARY KEY (WorkItemId, ItemVersion), INDEX WorkItems_ItemName (ItemName));

DELIMITER $$

-- The latest version, the version asked for, or every version in order.
CREATE OR REPLACE PROCEDURE GetBatch(IN BatchID CHAR(36), IN AllVersions BOOL, IN Version INT)
BEGIN
    SELECT w.StructureXml AS Structure FROM WorkItems w
    WHERE w.WorkItemId = BatchID AND (IFNULL(AllVersions, 0)
        OR (Version IS NOT NULL AND w.ItemVersion = Version)
        OR (Version IS NULL AND w.ItemVersion = (SELECT MAX(v.ItemVersion) FROM WorkItems v WHERE v.WorkItemId = BatchID)))
    ORDER BY w.ItemVersion;
END $$

CREATE OR REPLACE PROCEDURE SaveWorkItem(IN Id CHAR(36), IN Name VARCHAR(255), IN Structure LONGTEXT, IN Version INT, IN ItemType TINYINT UNSIGNED)
BEGIN
    INSERT INTO WorkItems (WorkItemId, ItemVersion, ItemName, WorkItemType, StructureXml, SavedDate)
    VALUES (Id, IFNULL(Version, 0), Name, ItemType, Structure, NOW(3))
    ON DUPLICATE KEY UPDATE ItemName = VALUES(ItemName), WorkItemType = VALUES(WorkItemType), StructureXml = VALUES(StructureXml),
        SavedDate = VALUES(SavedDate);
END $$

-- One version, or every version when none is given.
CREATE OR REPLACE PROCEDURE DeleteBatch(IN BatchID CHAR(36), IN Version INT)
BEGIN
    DELETE FROM WorkItems WHERE WorkItemId = BatchID AND (Version IS NULL OR ItemVersion = Version);
END $$

-- The folders of the documents of the batch's latest version.
CREATE OR REPLACE PROCEDURE GetBatchDocumentPaths(IN BatchID CHAR(36))
BEGIN
    SELECT l.path FROM WorkItems w
        JOIN JSON_TABLE(CONCAT('["', REPLACE(ExtractValue(w.StructureXml, '//_Location'), ' ', '","'), '"]'), '$[*]' COLUMNS (path VARCHAR(1024) PATH '$')) l
    WHERE w.WorkItemId = BatchID AND w.ItemVersion = (SELECT MAX(v.ItemVersion) FROM WorkItems v WHERE v.WorkItemId = BatchID) AND l.path <> '';
END $$

CREATE OR REPLACE PROCEDURE ResetCacheDatabase()
BEGIN
    DELETE FROM WorkItems;
END $$

-- The folders of the documents of every version of the batches of that name.
CREATE OR REPLACE PROCEDURE GetBatchFileLocations(IN BatchName VARCHAR(255))
BEGIN
    SELECT DISTINCT l.Path FROM WorkItems w
        JOIN JSON_TABLE(CONCAT('["', REPLACE(ExtractValue(w.StructureXml, '//_Location'), ' ', '","'), '"]'), '$[*]' COLUMNS (Path VARCHAR(1024) PATH '$')) l
    WHERE w.ItemName = BatchName AND l.Path <> '';
END $$

DELIMITER ;
