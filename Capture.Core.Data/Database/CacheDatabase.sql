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

-- The folders that a structure's pages and files name (their Location elements), as a JSON array.
CREATE OR REPLACE FUNCTION StructureLocations(pXml LONGTEXT) RETURNS LONGTEXT DETERMINISTIC
BEGIN
    DECLARE vOpen VARCHAR(64) DEFAULT '<_x003C_Location_x003E_k__BackingField>';
    DECLARE vPaths LONGTEXT DEFAULT '[]';
    DECLARE vStart INT DEFAULT LOCATE(vOpen, pXml);
    DECLARE vEnd INT;
    WHILE vStart > 0 DO
        SET vStart = vStart + CHAR_LENGTH(vOpen);
        SET vEnd = LOCATE('<', pXml, vStart);
        SET vPaths = JSON_ARRAY_APPEND(vPaths, '$',
            REPLACE(REPLACE(REPLACE(SUBSTRING(pXml, vStart, vEnd - vStart), '&lt;', '<'), '&gt;', '>'), '&amp;', '&'));
        SET vStart = LOCATE(vOpen, pXml, vEnd);
    END WHILE;
    RETURN vPaths;
END $$

-- The folders of the files of the batch's latest version.
CREATE OR REPLACE PROCEDURE GetBatchDocumentPaths(IN BatchID CHAR(36))
BEGIN
    SELECT DISTINCT l.path FROM WorkItems w
        JOIN JSON_TABLE(StructureLocations(w.StructureXml), '$[*]' COLUMNS (path VARCHAR(1024) PATH '$')) l
    WHERE w.WorkItemId = BatchID AND w.ItemVersion = (SELECT MAX(v.ItemVersion) FROM WorkItems v WHERE v.WorkItemId = BatchID) AND l.path <> '';
END $$

CREATE OR REPLACE PROCEDURE ResetCacheDatabase()
BEGIN
    DELETE FROM WorkItems;
END $$

-- The folders of the files of every version of the batches of that name.
CREATE OR REPLACE PROCEDURE GetBatchFileLocations(IN BatchName VARCHAR(255))
BEGIN
    SELECT DISTINCT l.Path FROM WorkItems w
        JOIN JSON_TABLE(StructureLocations(w.StructureXml), '$[*]' COLUMNS (Path VARCHAR(1024) PATH '$')) l
    WHERE w.ItemName = BatchName AND l.Path <> '';
END $$

DELIMITER ;
