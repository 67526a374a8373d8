-- Creates the databases afresh, with the login the SQL Server stand-in uses.
DROP DATABASE IF EXISTS MEFHR;
CREATE DATABASE MEFHR;
CREATE TABLE MEFHR.EmployeeMaster (EmpCode VARCHAR(20) PRIMARY KEY, EmpName VARCHAR(100) NOT NULL);

DROP DATABASE IF EXISTS MELSARIXCampus;
CREATE DATABASE MELSARIXCampus;
USE MELSARIXCampus;
CREATE TABLE AcademicYearMaster (AcademicYear VARCHAR(9) PRIMARY KEY);
CREATE TABLE CentralStream (CentralStreamId INT PRIMARY KEY, CentralStreamName VARCHAR(100) NOT NULL);
CREATE TABLE EmpStreamRights (EmpCode VARCHAR(20), CentralStreamId INT, PRIMARY KEY (EmpCode, CentralStreamId));
CREATE TABLE Subject (SubjectId INT PRIMARY KEY, GTUSubjectCode VARCHAR(20), SubjectShortName VARCHAR(20),
    SubjectName VARCHAR(100), CentralStreamId INT NOT NULL, SemesterID INT NOT NULL);
CREATE TABLE ClassMaster (ClassID INT PRIMARY KEY, CentralStreamId INT NOT NULL, SemesterID INT NOT NULL, ClassName VARCHAR(50));
CREATE TABLE SubjectWiseLecturer (AcademicYear VARCHAR(9), StreamID INT, SemesterID INT, ClassID INT, SubjectID INT,
    EmpCode VARCHAR(20), TheoryHour INT, LabHour INT, WorkShopHour INT, CrUser VARCHAR(20), CrDate DATETIME,
    PRIMARY KEY (AcademicYear, ClassID, SubjectID, EmpCode));

CREATE USER IF NOT EXISTS campus@localhost IDENTIFIED BY 'campus';
GRANT ALL ON MELSARIXCampus.* TO campus@localhost;
GRANT ALL ON MEFHR.* TO campus@localhost;
