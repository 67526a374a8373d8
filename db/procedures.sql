-- The four procedures the control calls. A parameter hides a column of the same name,
-- so columns are always named through their table's alias.
DELIMITER //
CREATE PROCEDURE MEFHR.procGetEmployeeMasterAllRecords()
    SELECT e.EmpCode, e.EmpName FROM EmployeeMaster e ORDER BY e.EmpName //

USE MELSARIXCampus //
CREATE PROCEDURE procGetCentralStreamForSubjectStream(EmpCode VARCHAR(20), CentralStreamId1 VARCHAR(20),
    SemesterID VARCHAR(20), AcademicYear VARCHAR(20), SubjectId VARCHAR(20), Type VARCHAR(5), IsRights VARCHAR(5))
BEGIN
    IF Type = '5' THEN
        SELECT a.AcademicYear FROM AcademicYearMaster a ORDER BY a.AcademicYear DESC;
    ELSEIF Type = '13' THEN
        SELECT c.CentralStreamId, c.CentralStreamName FROM CentralStream c
        WHERE IsRights <> '1' OR c.CentralStreamId IN (SELECT r.CentralStreamId FROM EmpStreamRights r WHERE r.EmpCode = EmpCode)
        ORDER BY c.CentralStreamId;
    ELSEIF Type = '2' THEN
        SELECT DISTINCT s.SemesterID FROM Subject s WHERE s.CentralStreamId = CentralStreamId1 ORDER BY s.SemesterID;
    ELSEIF Type = '7' THEN
        SELECT s.SubjectId, s.GTUSubjectCode, s.SubjectShortName, s.SubjectName, s.CentralStreamId, s.SemesterID,
            AcademicYear, EmpCode
        FROM Subject s WHERE s.CentralStreamId = CentralStreamId1 AND s.SemesterID = SemesterID ORDER BY s.GTUSubjectCode;
    END IF;
END //

CREATE PROCEDURE procGetFacultyMappingWebSe(CentralStreamId1 VARCHAR(20), SemesterID VARCHAR(20), AcademicYear VARCHAR(20),
    SubjectID VARCHAR(20), LecType VARCHAR(20), EmpCode VARCHAR(20), Type VARCHAR(5))
BEGIN
    IF Type = '2' THEN
        SELECT c.CentralStreamId AS StreamID, c.SemesterID AS SemesterId, SubjectID, EmpCode, c.ClassID, c.ClassName,
            AcademicYear, m.TheoryHour, m.LabHour, m.WorkShopHour
        FROM ClassMaster c LEFT JOIN SubjectWiseLecturer m ON m.ClassID = c.ClassID AND m.SubjectID = SubjectID
            AND m.EmpCode = EmpCode AND m.AcademicYear = AcademicYear
        WHERE c.CentralStreamId = CentralStreamId1 AND c.SemesterID = SemesterID ORDER BY c.ClassName;
    ELSEIF Type = '1' THEN
        SELECT m.EmpCode, e.EmpName, c.ClassName, m.TheoryHour, m.LabHour, m.WorkShopHour
        FROM SubjectWiseLecturer m JOIN ClassMaster c ON c.ClassID = m.ClassID
            LEFT JOIN MEFHR.EmployeeMaster e ON e.EmpCode = m.EmpCode
        WHERE m.SubjectID = SubjectID AND m.AcademicYear = AcademicYear AND (EmpCode = '-1' OR m.EmpCode = EmpCode)
            AND (LecType = '' OR (LecType = 'Theory' AND m.TheoryHour IS NOT NULL)
                OR (LecType = 'Lab' AND m.LabHour IS NOT NULL) OR (LecType = 'WorkShop' AND m.WorkShopHour IS NOT NULL))
        ORDER BY e.EmpName, c.ClassName;
    END IF;
END //

-- The hours of an activity whose flag is '1': a whole number from 1 to 100, else an error.
-- NULL when the flag is not '1'.
CREATE FUNCTION KeptHours(Flag VARCHAR(5), Hours VARCHAR(20)) RETURNS INT DETERMINISTIC
BEGIN
    IF Flag <> '1' THEN
        RETURN NULL;
    END IF;
    IF COALESCE(TRIM(Hours), '') NOT REGEXP '^[0-9]{1,3}$' OR TRIM(Hours) + 0 NOT BETWEEN 1 AND 100 THEN
        SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Hours must be a whole number from 1 to 100';
    END IF;
    RETURN TRIM(Hours) + 0;
END //

CREATE PROCEDURE procSubjectWiseLecturerInsUpWeb(AcademicYear VARCHAR(20), StreamID VARCHAR(20), SemesterID VARCHAR(20),
    ClassID VARCHAR(20), SubjectID VARCHAR(20), Empcode VARCHAR(20), CrUser VARCHAR(20), Theory VARCHAR(5),
    TheoryHour VARCHAR(20), Lab VARCHAR(5), LabHour VARCHAR(20), WorkShop VARCHAR(5), WorkShopHour VARCHAR(20))
BEGIN
    DECLARE KeptTheory INT DEFAULT KeptHours(Theory, TheoryHour);
    DECLARE KeptLab INT DEFAULT KeptHours(Lab, LabHour);
    DECLARE KeptWorkShop INT DEFAULT KeptHours(WorkShop, WorkShopHour);
    IF KeptTheory IS NULL AND KeptLab IS NULL AND KeptWorkShop IS NULL THEN
        DELETE m FROM SubjectWiseLecturer m WHERE m.AcademicYear = AcademicYear AND m.ClassID = ClassID
            AND m.SubjectID = SubjectID AND m.EmpCode = Empcode;
    ELSE
        INSERT INTO SubjectWiseLecturer (AcademicYear, StreamID, SemesterID, ClassID, SubjectID, EmpCode,
            TheoryHour, LabHour, WorkShopHour, CrUser, CrDate)
        VALUES (AcademicYear, StreamID, SemesterID, ClassID, SubjectID, Empcode,
            KeptTheory, KeptLab, KeptWorkShop, CrUser, NOW())
        ON DUPLICATE KEY UPDATE TheoryHour = VALUES(TheoryHour), LabHour = VALUES(LabHour),
            WorkShopHour = VALUES(WorkShopHour), CrUser = VALUES(CrUser), CrDate = VALUES(CrDate);
    END IF;
END //
DELIMITER ;
