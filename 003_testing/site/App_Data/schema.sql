CREATE TABLE [BugsSummary] (
  [BugId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Date] DATETIME NOT NULL,
  [userID] INTEGER NOT NULL,
  [PriorityID] INTEGER NOT NULL,
  [StatusID] INTEGER NOT NULL,
  [Assigned] INTEGER,
  [FixedBy] INTEGER,
  [Description] TEXT,
  [Environment] TEXT,
  [StepsToReproduce] TEXT,
  [Note] TEXT,
  [ImageAttachment] BLOB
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
  [StatusID] INTEGER NOT NULL,
  [Status] TEXT NOT NULL,
  PRIMARY KEY ([StatusID])
);

CREATE TABLE [Users] (
  [UserID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [RegistrationDate] DATETIME NOT NULL,
  [UserName] TEXT NOT NULL,
  [Password] TEXT NOT NULL,
  [FirstName] TEXT NOT NULL,
  [LastName] TEXT NOT NULL,
  [EmailAddress] TEXT NOT NULL,
  [Role] TEXT NOT NULL
);


-- The first administrator, so that sign-in works from a fresh start (user name admin, password admin).
INSERT INTO [Users] ([UserID], [RegistrationDate], [UserName], [Password], [FirstName], [LastName], [EmailAddress], [Role])
  VALUES (1, '2026-01-01 00:00:00', 'admin', 'admin', 'Site', 'Administrator', 'admin@localhost', 'Administrator');
INSERT INTO [Roles] ([Role], [UserID]) VALUES ('Administrator', 1);

-- The priority levels and status values the bug forms pick from.
INSERT INTO [PriorityLevel] ([PriorityLevel]) VALUES ('High');
INSERT INTO [PriorityLevel] ([PriorityLevel]) VALUES ('Medium');
INSERT INTO [PriorityLevel] ([PriorityLevel]) VALUES ('Low');
INSERT INTO [Status] ([StatusID], [Status]) VALUES (1, 'Open');
INSERT INTO [Status] ([StatusID], [Status]) VALUES (2, 'Fixed');
INSERT INTO [Status] ([StatusID], [Status]) VALUES (3, 'Closed');
