-- Test data for PostgreSQL and MariaDB (same SQL for both).
CREATE TABLE emp (id integer PRIMARY KEY, name varchar(20) NOT NULL, dept varchar(10));
CREATE INDEX emp_name_idx ON emp (name, dept);
CREATE TABLE memo (note varchar(100), tag varchar(10));
CREATE TABLE sales (id integer PRIMARY KEY, sold date, amount decimal(10,2));
CREATE VIEW emp_view AS SELECT id, name FROM emp;
INSERT INTO emp VALUES (1, 'Alice', 'sales'), (2, 'Bob', NULL), (3, 'O''Neil', 'dev');
INSERT INTO memo VALUES ('say "hi"', 'a'), ('plain', NULL);
INSERT INTO sales VALUES (1, '2024-01-31', 12.50), (2, NULL, NULL);
