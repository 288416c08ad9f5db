CREATE TABLE [Users] (
  [UserId] INTEGER PRIMARY KEY AUTOINCREMENT,
  [DataRegistration] DATETIME NOT NULL,
  [UserName] TEXT NOT NULL,
  [Password] TEXT NOT NULL,
  [FirstName] TEXT NOT NULL,
  [LastName] TEXT NOT NULL,
  [Role] TEXT NOT NULL,
  [TesterEMail] TEXT NOT NULL
);

CREATE TABLE [Roles] (
  [RolesID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Role] TEXT,
  [UserId] INTEGER NOT NULL REFERENCES [Users] ([UserId])
);

CREATE TABLE [BugsTrace] (
  [BugID] INTEGER PRIMARY KEY AUTOINCREMENT,
  [Data] DATETIME NOT NULL,
  [Priority] TEXT NOT NULL,
  [Status] TEXT NOT NULL,
  [AssignedTo] INTEGER REFERENCES [Users] ([UserId]),
  [FixedBy] INTEGER REFERENCES [Users] ([UserId]),
  [BugDescription] TEXT,
  [Enviroment] TEXT,
  [StepsToReproduce] TEXT,
  [Note] TEXT,
  [UserId] INTEGER NOT NULL REFERENCES [Users] ([UserId])
);

-- The administrator, so that a fresh site has a user to sign in as and to report bugs by.
INSERT INTO [Users] ([DataRegistration], [UserName], [Password], [FirstName], [LastName], [Role], [TesterEMail])
  VALUES ('2026-01-01 00:00:00', 'admin', 'admin', 'Site', 'Administrator', 'Admin', 'admin@localhost');
INSERT INTO [Roles] ([Role], [UserId]) VALUES ('Admin', 1);
