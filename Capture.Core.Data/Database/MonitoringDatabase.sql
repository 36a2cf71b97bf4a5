-- A monitor database of the back end: the log entries that the logging providers write, by batch.

CREATE TABLE IF NOT EXISTS BatchLogs (
    ID INT AUTO_INCREMENT PRIMARY KEY,
    BatchId CHAR(36) NULL, EntryDate DATETIME(3) NOT NULL, Level VARCHAR(32), Code INT NOT NULL DEFAULT 0, Message MEDIUMTEXT,
    MachineName VARCHAR(255),
    INDEX BatchLogs_BatchId (BatchId));

DELIMITER $$

CREATE OR REPLACE PROCEDURE DeleteBatchLogs(IN pBatchId CHAR(36))
BEGIN
    DELETE FROM BatchLogs WHERE BatchId = pBatchId;
END $$

DELIMITER ;
