-- TelveVex database: the tables that the code's SQL uses, and the rows that no screen writes.
-- For MariaDB started with lower_case_table_names=1 and a non-strict sql_mode.
CREATE DATABASE IF NOT EXISTS telvevex;
USE telvevex;

-- Domain, system, use case
CREATE TABLE domain (DomID INT AUTO_INCREMENT PRIMARY KEY, DomName VARCHAR(255));
CREATE TABLE system (SysID INT AUTO_INCREMENT PRIMARY KEY, SysName VARCHAR(255), DomID INT);
-- Column order is fixed by the positional "insert into usecase values(NULL, ...)".
CREATE TABLE usecase (UCID INT AUTO_INCREMENT PRIMARY KEY, UseCaseID INT, DomainName VARCHAR(255), UseCaseName VARCHAR(255),
  Author VARCHAR(255), Source TEXT DEFAULT '', ProblemStmt TEXT DEFAULT '', Precis TEXT DEFAULT '', AddedValue TEXT DEFAULT '',
  Justification TEXT DEFAULT '', Preconditions TEXT DEFAULT '', Assumptions TEXT DEFAULT '', SuccessEnd TEXT DEFAULT '',
  FailedEnd TEXT DEFAULT '', `Trigger` TEXT DEFAULT '', DateCreated DATETIME, SysID INT);
CREATE TABLE actor (ActorID INT PRIMARY KEY, ActorName VARCHAR(255), ActorType VARCHAR(255), DomainName VARCHAR(255), UseCaseName VARCHAR(255));
CREATE TABLE usecaseconsistsofactors (UCID INT, ActorID INT);
CREATE TABLE action (AID INT AUTO_INCREMENT PRIMARY KEY, ActionID INT, DomainName VARCHAR(255), UseCaseName VARCHAR(255), NatLang TEXT,
  UCID INT, Actor1 VARCHAR(255), Actor2 VARCHAR(255), ActionName VARCHAR(255), ActionType VARCHAR(255), ObjectName VARCHAR(255));
CREATE TABLE reqwithinaction (RequirementID INT, UCID INT, ActionID INT, NatLang TEXT, AID INT);
CREATE TABLE uctemp (UCID INT);

-- Requirements and fit criteria
CREATE TABLE requirements (RequirementID INT PRIMARY KEY, DomainName VARCHAR(255), UseCaseID INT, ScenarioID INT, RType VARCHAR(255),
  Owner VARCHAR(255), TypeID INT, Description TEXT, Source TEXT, Rational TEXT, Stability VARCHAR(255), Satisfaction VARCHAR(255),
  Dissatisfaction VARCHAR(255), SupportMaterial TEXT, SystemReq INT, DateCreated DATETIME);
CREATE TABLE reqwithinuc (RequirementID INT, UCID INT);
CREATE TABLE requirementtypes (RequirementCode VARCHAR(255) PRIMARY KEY, RequirementType VARCHAR(255));
CREATE TABLE mfitcriteria (FitCrID INT AUTO_INCREMENT PRIMARY KEY, RequirementID INT, Characteristic VARCHAR(255), CharSpecification TEXT,
  Dimension VARCHAR(255), Description TEXT, `MaxValue` VARCHAR(255), MinValue VARCHAR(255), PeriodOfTime VARCHAR(255), Unit VARCHAR(255),
  PUnit VARCHAR(255), Criteria TEXT, Test TEXT, Context TEXT, Measure VARCHAR(255), Level VARCHAR(255), ComplThreshold INT,
  Scale VARCHAR(255), Operator VARCHAR(255));
CREATE TABLE mfclookup (ReqType VARCHAR(255), Characteristic VARCHAR(255), Dimension VARCHAR(255), Unit VARCHAR(255), `MaxValue` VARCHAR(255),
  MinValue VARCHAR(255), PeriodOfTime VARCHAR(255), Description TEXT, Measure VARCHAR(255), Level VARCHAR(255), Operator VARCHAR(255),
  ComplThreshold INT, Scale VARCHAR(255));

-- Glossary and lexicon (term must hold no DomID/SysID/UCID: the joins leave those names unqualified)
CREATE TABLE glossary (GlossID INT AUTO_INCREMENT PRIMARY KEY, GlossType VARCHAR(255), DomID INT, SysID INT, UCID INT, SpecialisationOfGloss INT);
CREATE TABLE lexicon (LexID INT AUTO_INCREMENT PRIMARY KEY, DomID INT, SysID INT, UCID INT);
CREATE TABLE term (TermID INT AUTO_INCREMENT PRIMARY KEY, TermValue VARCHAR(255), WNSense INT, TermDef TEXT, PoS VARCHAR(255), GlossID INT, LexID INT);

-- Service requests, queries, matching
CREATE TABLE servicerequest (ServiceRequestID INT PRIMARY KEY, Owner VARCHAR(255), Date DATETIME, FileRef VARCHAR(255),
  RefinementOfServiceRequest INT, SysID INT, UCID INT);
CREATE TABLE servicerequestwithreq (ServiceRequestID INT, RequirementID INT);
CREATE TABLE servicerequestwithaction (ServiceRequestID INT, AID INT);
CREATE TABLE query (QueryID INT AUTO_INCREMENT PRIMARY KEY, Owner VARCHAR(255), Type VARCHAR(255), Date DATETIME, FileRef VARCHAR(255),
  RefinementOfQuery INT, ServiceRequestID INT, MatchRating DOUBLE, QParamID INT, UCID INT);
CREATE TABLE querywithreq (QueryID INT, RequirementID INT);
CREATE TABLE querymatchwithss (QueryID INT, ServiceSpecID INT);
CREATE TABLE servicespec (ServiceSpecID INT AUTO_INCREMENT PRIMARY KEY, ServiceName VARCHAR(255), Description TEXT, DetailedDescription TEXT,
  ExceptionSpec TEXT);
CREATE TABLE unstructquerycomponent (UnstructQID INT AUTO_INCREMENT PRIMARY KEY, QueryTerms TEXT, QueryID INT);
CREATE TABLE functionalcomponent (FCID INT AUTO_INCREMENT PRIMARY KEY, QueryTerms TEXT, QueryID INT);
CREATE TABLE qosconstraint (QoSID INT AUTO_INCREMENT PRIMARY KEY, QueryTerms TEXT, QueryID INT);
CREATE TABLE matchrating (MatchRatingID INT AUTO_INCREMENT PRIMARY KEY, Rating DOUBLE, Explanation TEXT, FCID INT, QoSID INT, UnstructQID INT,
  PPID INT, SCID INT, ServiceSpecID INT);
CREATE TABLE servicereqlink (ServiceID BIGINT, ServiceName VARCHAR(255), RequirementID INT, RTypeID VARCHAR(255), Characteristic VARCHAR(255),
  Metric VARCHAR(255), charValue VARCHAR(255), QoSValue VARCHAR(255), ServiceRequestID INT, Satisfaction VARCHAR(255));
CREATE TABLE registry (RegistryID INT PRIMARY KEY, RegistryType VARCHAR(255), RegistryName VARCHAR(255), Description TEXT);
CREATE TABLE registryproperty (PropertyID INT PRIMARY KEY, RegistryID INT, PropertyName VARCHAR(255), PropertyValue VARCHAR(255));

-- Crawler
CREATE TABLE crawler_rules (RuleID INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(255), Facet VARCHAR(255), Path VARCHAR(255), TypeOfRule INT,
  Operator VARCHAR(255), Value1 VARCHAR(255), Value2 VARCHAR(255), Multiple TINYINT(1) DEFAULT 0, MultiIdentifier INT DEFAULT 0,
  Active TINYINT(1) DEFAULT 1, Weight DOUBLE DEFAULT 0);
CREATE TABLE crawler_mapping (RuleID INT, ClassID INT, HowItAffects TINYINT);
CREATE TABLE crawler_services (ServiceID INT PRIMARY KEY, Name VARCHAR(255), ID VARCHAR(255), Filename VARCHAR(255), Dateupdated VARCHAR(255));
CREATE TABLE crawler_taxonomy (ClassID INT AUTO_INCREMENT PRIMARY KEY, Class VARCHAR(255), Notes TEXT, MinScore DOUBLE DEFAULT 0, MaxScore DOUBLE DEFAULT 0);
CREATE TABLE crawler_weighting (ClassID INT, ServiceID INT, WeightNormalized DOUBLE, Formula TEXT);

-- Users (connection "useradmin"): membership, roles, and the links of users to domains, systems, use cases and project managers
CREATE TABLE users (PKID CHAR(36) PRIMARY KEY, Username VARCHAR(255) NOT NULL, ApplicationName VARCHAR(255) NOT NULL DEFAULT '/',
  Email VARCHAR(255), Comment TEXT, Password VARCHAR(128), PasswordQuestion VARCHAR(255), PasswordAnswer VARCHAR(255),
  IsApproved TINYINT(1) NOT NULL DEFAULT 1, LastActivityDate DATETIME, LastLoginDate DATETIME, LastPasswordChangedDate DATETIME,
  CreationDate DATETIME, IsOnLine TINYINT(1) NOT NULL DEFAULT 0, IsLockedOut TINYINT(1) NOT NULL DEFAULT 0, LastLockedOutDate DATETIME,
  FailedPasswordAttemptCount INT NOT NULL DEFAULT 0, FailedPasswordAttemptWindowStart DATETIME,
  FailedPasswordAnswerAttemptCount INT NOT NULL DEFAULT 0, FailedPasswordAnswerAttemptWindowStart DATETIME,
  UNIQUE (Username, ApplicationName));
CREATE TABLE roles (Rolename VARCHAR(255) NOT NULL, ApplicationName VARCHAR(255) NOT NULL DEFAULT '/', PRIMARY KEY (Rolename, ApplicationName));
CREATE TABLE usersinroles (Username VARCHAR(255) NOT NULL, Rolename VARCHAR(255) NOT NULL, ApplicationName VARCHAR(255) NOT NULL DEFAULT '/',
  PRIMARY KEY (Username, Rolename, ApplicationName));
CREATE TABLE userindomain (UserID VARCHAR(36), DomID INT, DomName VARCHAR(255), PRIMARY KEY (UserID, DomID));
CREATE TABLE userinsystem (UserID VARCHAR(36), SysID INT, SysName VARCHAR(255), DomID INT, PRIMARY KEY (UserID, SysID));
CREATE TABLE userinusecase (UserID VARCHAR(36), UCID INT, UseCaseName VARCHAR(255), SysID INT, PRIMARY KEY (UserID, UCID));
CREATE TABLE userlinkedtoprojectmanager (ProjectManagerID VARCHAR(36), UserID VARCHAR(36), PRIMARY KEY (ProjectManagerID, UserID));

-- Older user tables, reached only by 003 methods that nothing calls
CREATE TABLE user (UserID INT PRIMARY KEY, FirstName VARCHAR(255), LastName VARCHAR(255), UserName VARCHAR(255), Password VARCHAR(255),
  `Database` VARCHAR(255), UserLevel SMALLINT);
CREATE TABLE adminuserwithinproject (ProjectManagerID INT, UserID INT);

-- Seed rows ----------------------------------------------------------------------------------------------------------

-- GetQueries joins system-level requests to the use case with UCID 0.
SET SESSION sql_mode = 'NO_ENGINE_SUBSTITUTION,NO_AUTO_VALUE_ON_ZERO';
INSERT INTO usecase (UCID) VALUES (0);

INSERT INTO requirementtypes (RequirementCode, RequirementType) VALUES
  ('FR','Functional'), ('PR','Performance'), ('UR','Usability'), ('IR','Interoperability'), ('AR','Availability'),
  ('MR','Maintainability'), ('PTR','Portability'), ('RR','Reliability'), ('SR','Security'), ('SFR','Safety'),
  ('RCR','Resource Consumption'), ('DR','Dependability'), ('TR','Trust'), ('SCA','Scalability'), ('AD','Adaptability'),
  ('ACR','Accuracy');

-- Both wizards read it: MFC.aspx by Measure/Dimension/Level, EditMFC.aspx by Characteristic/Dimension (Unit names as EditMFC lists them).
INSERT INTO mfclookup (ReqType, Characteristic, Dimension, Unit, `MaxValue`, MinValue, PeriodOfTime, Description, Measure, Level, Operator, ComplThreshold, Scale) VALUES
  ('PR','performance','MeanTimeToComplete','UnitOfTime','2','','','Response time','performance','Critical','<',2,'seconds'),
  ('PR','performance','MeanTimeToComplete','UnitOfTime','10','','','Response time','performance','Normal','<',10,'seconds'),
  ('PR','performance','Throughput','UnitOfFrequency','','10','','Requests handled','performance','Normal','>',10,'perSecond'),
  ('AR','availability','AvailabilityAsPercentageUptime','percent','','99','month','Uptime','availability','Critical','>',99,'percent'),
  ('AR','availability','AvailabilityAsPercentageUptime','percent','','95','month','Uptime','availability','Normal','>',95,'percent'),
  ('RR','reliability','MeanTimeBetweenFailures','UnitOfTime','','30','','Time between failures','reliability','Normal','>',30,'days'),
  ('MR','maintainability','MeanTimeToRepair','UnitOfTime','1','','','Time to repair','maintainability','Normal','<',1,'hours');

INSERT INTO registry (RegistryID, RegistryType, RegistryName, Description) VALUES
  (1, 'SeCSE federations (local)', 'Local service federation', 'Services stored on this server'),
  (2, 'SeCSE federations', 'Service federations', 'Service registry federations'),
  (3, 'ESD', 'ESD service registry', 'Service registry reached through the search bridge'),
  (4, 'Pattern Catalogue', 'Pattern catalogue', 'Catalogue of service patterns');
INSERT INTO registryproperty (PropertyID, RegistryID, PropertyName, PropertyValue) VALUES
  (1, 1, 'Location', 'local'), (2, 2, 'Location', 'remote'), (3, 3, 'Location', 'remote'), (4, 4, 'Location', 'local');

INSERT INTO crawler_taxonomy (ClassID, Class, Notes, MinScore, MaxScore) VALUES
  (1, 'Single-Operations Services', '', 0, 0), (2, 'Multiple-Operations Services', '', 0, 0), (3, 'Compound Software Services', '', 0, 0),
  (4, 'Augmented Services', '', 0, 0), (5, 'COTS or ASP Services', '', 0, 0), (6, 'Business Services', '', 0, 0);

INSERT INTO roles (Rolename) VALUES ('administrator'), ('Project Manager'), ('Read & Write'), ('Read (Guest)'), ('Read (TelveVex only)'),
  ('Read & Write (TelveVex only)'), ('Read & Write (UC & Reqts only)'), ('Read & Write (Service Discovery only)'),
  ('Full Control (Service Discovery only)'), ('Full Control (TelveVex only)'), ('Reqts only');
INSERT INTO users (PKID, Username, Comment, Password, LastActivityDate, LastLoginDate, LastPasswordChangedDate, CreationDate, LastLockedOutDate) VALUES
  ('00000000-0000-0000-0000-000000000001', 'useradmin', '', SHA2('useradmin', 256), NOW(), NOW(), NOW(), NOW(), NOW()),
  ('00000000-0000-0000-0000-000000000002', 'admin', '', SHA2('admin', 256), NOW(), NOW(), NOW(), NOW(), NOW());
INSERT INTO usersinroles (Username, Rolename) VALUES ('admin', 'administrator');
