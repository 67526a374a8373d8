-- Starting data: enough to try every job, no mappings.
INSERT INTO MEFHR.EmployeeMaster VALUES ('1001', 'Asha Patel'), ('1002', 'Ravi Shah'), ('1003', 'Meera Joshi'),
    ('1004', 'Kiran Desai'), ('1005', 'Nikhil Mehta');
USE MELSARIXCampus;
INSERT INTO AcademicYearMaster VALUES ('2025-26'), ('2026-27');
INSERT INTO CentralStream VALUES (1, 'Computer Engineering'), (2, 'Mechanical Engineering'), (3, 'Civil Engineering');
INSERT INTO EmpStreamRights VALUES ('1001', 1), ('1001', 2);
INSERT INTO Subject VALUES (1, '3110005', 'BEE', 'Basic Electrical Engineering', 1, 1),
    (2, '3110006', 'BME', 'Basic Mechanical Engineering', 1, 1),
    (3, '3110014', 'MATHS-1', 'Mathematics-1', 1, 1),
    (4, '3110003', 'PPS', 'Programming for Problem Solving', 1, 2),
    (5, '3110013', 'EG', 'Engineering Graphics', 1, 2),
    (6, '3110015', 'MATHS-2', 'Mathematics-2', 1, 2);
INSERT INTO ClassMaster VALUES (1, 1, 1, 'CE-1A'), (2, 1, 1, 'CE-1B'), (3, 1, 2, 'CE-2A'), (4, 1, 2, 'CE-2B');
