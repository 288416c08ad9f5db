-- Schema of the velnelio site (SQLite): the tables of its table definitions (connection DatabaseVELNELIO1).
-- ./start makes App_Data/velnelio.db from it when missing.

CREATE TABLE [BugsSummary] (
  [BugId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Date] DATETIME NOT NULL,
  [UserID] INTEGER NOT NULL,
  [PriorityID] INTEGER NOT NULL,
  [StatusID] INTEGER NOT NULL,
  [Assigned] INTEGER NOT NULL,
  [FixedBy] INTEGER NOT NULL,
  [Description] TEXT,
  [Environment] TEXT,
  [StepsToReproduce] TEXT,
  [Note] TEXT,
  [ImageAttachment] BLOB,
  [TaskID] INTEGER NOT NULL,
  [TestCaseID] INTEGER NOT NULL
);

CREATE TABLE [PriorityLevel] (
  [PriorityID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [PriorityLevel] TEXT NOT NULL
);

CREATE TABLE [Roles] (
  [RoleID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Role] TEXT,
  [UserID] INTEGER NOT NULL
);

CREATE TABLE [Status] (
  [StatusID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Status] TEXT NOT NULL
);

CREATE TABLE [Task] (
  [TaskID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [StartedDate] DATETIME NOT NULL,
  [TaskDscription] TEXT,
  [ExpectedEndDate] DATETIME,
  [UserID] INTEGER NOT NULL
);

CREATE TABLE [TestCases] (
  [TestCaseID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [taskID] INTEGER NOT NULL,
  [TestCaseName] TEXT,
  [Requirements] TEXT,
  [Prerequisite] TEXT,
  [ReprSteps] TEXT,
  [ExpectedResult] TEXT,
  [TestResult] INTEGER NOT NULL,
  [userID] INTEGER NOT NULL
);

CREATE TABLE [TestResults] (
  [TestResultID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [TestResult] TEXT
);

CREATE TABLE [Users] (
  [UserID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [RegistrationDate] DATETIME NOT NULL,
  [UserName] TEXT NOT NULL,
  [Password] TEXT,
  [FirstName] TEXT NOT NULL,
  [LastName] TEXT NOT NULL,
  [EmailAddress] TEXT NOT NULL,
  [Role] TEXT NOT NULL,
  [TaskID] INTEGER
);


-- Seed: the users form picks a user's Role from the roles users already have, so a fresh database
-- starts with one administrator (and its role) to add the next users from.
INSERT INTO [Users] ([RegistrationDate], [UserName], [Password], [FirstName], [LastName], [EmailAddress], [Role])
  VALUES ('2026-01-01 00:00:00', 'admin', 'admin', 'Admin', 'User', 'admin@example.com', 'Admin');
INSERT INTO [Roles] ([Role], [UserID]) VALUES ('Admin', 1);
