-- The attendance database of the BelviFen data layer (DBHelper), SQLite; the tables the
-- mappings and the raw SQL name.
CREATE TABLE hr_company (
  id INTEGER PRIMARY KEY AUTOINCREMENT
);
CREATE TABLE hr_department (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  dept_code INTEGER NOT NULL,
  dept_name TEXT,
  dept_parentcode INTEGER NOT NULL DEFAULT 0,
  dept_operationmode INTEGER NOT NULL DEFAULT 0,
  defaultDepartment INTEGER NOT NULL DEFAULT 0,
  company_id INTEGER REFERENCES hr_company(id)
);
CREATE TABLE hr_employee (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  emp_pin TEXT NOT NULL,
  emp_firstname TEXT,
  emp_lastname TEXT,
  department_id INTEGER REFERENCES hr_department(id),
  emp_operationmode INTEGER NOT NULL DEFAULT 0,
  emp_cardNumber TEXT,
  emp_hiredate DATETIME,
  emp_gender INTEGER NOT NULL DEFAULT 0,
  emp_email TEXT,
  emp_title TEXT,
  emp_birthday DATETIME,
  emp_phone TEXT,
  emp_address TEXT,
  emp_firedate DATETIME,
  emp_country TEXT,
  emp_city TEXT,
  emp_privilege TEXT,
  emp_photo BLOB,
  emp_emergencyphone1 TEXT,
  emp_emergencyphone2 TEXT,
  emp_emergencyname TEXT,
  emp_emergencyaddress TEXT,
  emp_state TEXT,
  emp_postal TEXT,
  emp_fax TEXT,
  emp_pwd TEXT,
  emp_active INTEGER NOT NULL DEFAULT 1
);
CREATE TABLE att_punches (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  employee_id INTEGER REFERENCES hr_employee(id),
  punch_time DATETIME NOT NULL,
  punch_type TEXT,
  workcode INTEGER NOT NULL DEFAULT 0,
  workstate INTEGER NOT NULL DEFAULT 0
);
CREATE TABLE att_day_details (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  employee_id INTEGER REFERENCES hr_employee(id)
);
CREATE TABLE att_day_summary (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  employee_id INTEGER REFERENCES hr_employee(id)
);
CREATE TABLE att_exceptionassign (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  employee_id INTEGER REFERENCES hr_employee(id)
);
CREATE TABLE att_employee_shift (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  employee_id INTEGER REFERENCES hr_employee(id)
);
CREATE TABLE att_employee_temp_shift (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  employee_id INTEGER REFERENCES hr_employee(id)
);
CREATE TABLE att_workcode (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  wc_code INTEGER NOT NULL,
  wc_name TEXT
);
CREATE TABLE att_workstate (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  ws_code INTEGER NOT NULL,
  ws_alias TEXT
);
CREATE TABLE att_paycode (
  id INTEGER PRIMARY KEY AUTOINCREMENT,
  pc_desc TEXT,
  export_code TEXT
);
