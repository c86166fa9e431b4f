-- The dorvolix_wh database that src/Bussines reads and writes, and the user that Web.config names.
-- Loadable again and again: tables are kept with their rows, the view and procedures are replaced.
CREATE DATABASE IF NOT EXISTS dorvolix_wh CHARACTER SET utf8mb4;
CREATE OR REPLACE USER 'wh_user'@'localhost' IDENTIFIED BY 'wh_pass';
CREATE OR REPLACE USER 'wh_user'@'127.0.0.1' IDENTIFIED BY 'wh_pass';
GRANT ALL PRIVILEGES ON dorvolix_wh.* TO 'wh_user'@'localhost', 'wh_user'@'127.0.0.1';
USE dorvolix_wh;

CREATE TABLE IF NOT EXISTS tbl_user (
  Ma_NV VARCHAR(20) NOT NULL PRIMARY KEY,
  user_Name VARCHAR(50),
  pass VARCHAR(100),
  FullName VARCHAR(100)
);

CREATE TABLE IF NOT EXISTS tbl_pallet (
  PalletID VARCHAR(20) NOT NULL PRIMARY KEY,
  Code VARCHAR(30),
  PCS INT NOT NULL DEFAULT 0,
  ExistStatus TINYINT NOT NULL DEFAULT 1,
  PenddingStatus TINYINT NOT NULL DEFAULT 0,
  DateTimeCreate DATETIME DEFAULT CURRENT_TIMESTAMP
);

CREATE TABLE IF NOT EXISTS showtruckload (
  ID_route INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Truck VARCHAR(30),
  ID_order VARCHAR(30),
  Status VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS tbl_location (
  ID_Location INT NOT NULL PRIMARY KEY,
  Location VARCHAR(30) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbl_stock (
  ID_Stock INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PalletId VARCHAR(20),
  Note_PalletId VARCHAR(20),
  ID_Location INT,
  Code VARCHAR(30),
  PCS INT NOT NULL DEFAULT 0,
  DateIn DATETIME,
  CreateUser VARCHAR(20),
  CreateDate DATETIME,
  UpdateUser VARCHAR(20),
  UpdateDate DATETIME
);

CREATE TABLE IF NOT EXISTS tbl_history (
  id_his INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  PalletID VARCHAR(20),
  ID_Location INT,
  Code VARCHAR(30),
  PCS INT NOT NULL DEFAULT 0,
  DateIn DATETIME,
  PalletStatus VARCHAR(20),
  CreateUser VARCHAR(20),
  CreateDate DATETIME,
  UpdateUser VARCHAR(20),
  UpdateDate DATETIME,
  ID_Stock INT,
  Imp_Id VARCHAR(30),
  ID_Order VARCHAR(30)
);

-- One row per order line: what to pick, where.
CREATE TABLE IF NOT EXISTS tbl_orderguide (
  ID_order VARCHAR(30) NOT NULL,
  ID_Location INT,
  Code VARCHAR(30),
  PalletID VARCHAR(20),
  Note_PalletId VARCHAR(20),
  Pcs_Guide INT NOT NULL DEFAULT 0,
  Status VARCHAR(20)
);

-- Loaded: the pieces picked so far for the line's order, code and location.
CREATE OR REPLACE VIEW vt_orderguide_na0 AS
SELECT g.ID_order, l.Location, g.ID_Location, g.Code, g.PalletID, g.Note_PalletId, g.Pcs_Guide, g.Status,
  CAST((SELECT COALESCE(SUM(h.PCS), 0) FROM tbl_history h
    WHERE h.PalletStatus = 'PICKING' AND h.ID_Order = g.ID_order AND h.Code = g.Code AND h.ID_Location = g.ID_Location) AS SIGNED) AS Loaded
FROM tbl_orderguide g LEFT JOIN tbl_location l ON l.ID_Location = g.ID_Location;

DELIMITER //

-- One piece picked from a stock row.
CREATE OR REPLACE PROCEDURE sp_Picking_android(UserId VARCHAR(20), IDSTOCK INT, ImpId VARCHAR(30), OrderID VARCHAR(30), Code VARCHAR(30))
BEGIN
  UPDATE tbl_stock s SET s.PCS = s.PCS - 1, s.UpdateUser = UserId, s.UpdateDate = CURRENT_TIMESTAMP() WHERE s.ID_Stock = IDSTOCK;
  INSERT INTO tbl_history(PalletID, ID_Location, Code, PCS, DateIn, PalletStatus, CreateUser, CreateDate, UpdateUser, UpdateDate, ID_Stock, Imp_Id, ID_Order)
  SELECT s.Note_PalletId, s.ID_Location, s.Code, 1, s.DateIn, 'PICKING', s.CreateUser, s.CreateDate, s.UpdateUser, s.UpdateDate, s.ID_Stock, ImpId, OrderID
  FROM tbl_stock s WHERE s.ID_Stock = IDSTOCK;
END //

-- A whole package picked: its history row is written by the caller, the stock row is emptied here.
CREATE OR REPLACE PROCEDURE sp_PickingHangnguyenkien_android(UserId VARCHAR(20), IDSTOCK INT, ImpId VARCHAR(30), OrderID VARCHAR(30), Code VARCHAR(30))
BEGIN
  UPDATE tbl_stock s SET s.PCS = 0, s.UpdateUser = UserId, s.UpdateDate = CURRENT_TIMESTAMP() WHERE s.ID_Stock = IDSTOCK;
END //

CREATE OR REPLACE PROCEDURE sp_FinishPicking_android(UserId VARCHAR(20), OrderID VARCHAR(30))
BEGIN
  UPDATE tbl_orderguide g SET g.Status = 'FINISHED' WHERE g.ID_order = OrderID;
END //

DELIMITER ;
