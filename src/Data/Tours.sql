-- Tours.mdb: the lookup database the client reads (tours, equipment, prices, users, rights, taxes),
-- and the tables the web service stand-in (stubs/TourService) keeps. SQLite; the build runs it
-- through sqlite3 when the file is missing.

-- ---------------------------------------------------------------------------------------------
-- Lookup tables read by the client
-- ---------------------------------------------------------------------------------------------
-- Equipment (vessels) and the tours run on them. DURATION is Accpac time (HHMMSSCC).
CREATE TABLE TMEQUIP (
	IDEQUIP  VARCHAR(12) NOT NULL PRIMARY KEY,
	DESCR    VARCHAR(60),
	SHORTD   VARCHAR(12),
	CAPACITY INTEGER DEFAULT 0
);
INSERT INTO TMEQUIP VALUES ('CAT1', 'Catamaran One', 'Cat One', 40);
INSERT INTO TMEQUIP VALUES ('CAT2', 'Catamaran Two', 'Cat Two', 30);
INSERT INTO TMEQUIP VALUES ('SUB1', 'Submarine', 'Sub', 20);

CREATE TABLE TMTOURS (
	IDTOUR   VARCHAR(12) NOT NULL PRIMARY KEY,
	DESCR    VARCHAR(60),
	IDEQUIP  VARCHAR(12),
	DURATION DECIMAL(9,0) DEFAULT 0,
	NOTES    VARCHAR(250)
);
INSERT INTO TMTOURS VALUES ('SUNSET', 'Sunset Cruise', 'CAT1', 2000000, 'Board 15 minutes early.');
INSERT INTO TMTOURS VALUES ('SNORKEL', 'Snorkel Trip', 'CAT2', 3000000, 'Masks and fins provided.');
INSERT INTO TMTOURS VALUES ('SUBSEA', 'Submarine Dive', 'SUB1', 1000000, 'No children under 3.');

-- Price categories. BDEPOSIT/BDEPAMT: a bottle deposit added to the line; VOUCHER: tickets at
-- that category's prices print a voucher; DISPLAY: offered at the register. DEPOSIT is the
-- DepositCategory setting (the category of deposit lines).
CREATE TABLE TMPRCAT (
	IDPRCAT  VARCHAR(12) NOT NULL PRIMARY KEY,
	DESCR    VARCHAR(60),
	BDEPOSIT SMALLINT DEFAULT 0,
	BDEPAMT  DECIMAL(19,3) DEFAULT 0,
	DISPLAY  SMALLINT DEFAULT 1,
	VOUCHER  SMALLINT DEFAULT 0
);
INSERT INTO TMPRCAT VALUES ('ADULT', 'Adult', 0, 0, 1, 0);
INSERT INTO TMPRCAT VALUES ('CHILD', 'Child', 0, 0, 1, 0);
INSERT INTO TMPRCAT VALUES ('DRINK', 'Soft Drink', 1, 0.25, 1, 0);
INSERT INTO TMPRCAT VALUES ('VOUCHER', 'Adult Voucher', 0, 0, 1, 1);
INSERT INTO TMPRCAT VALUES ('DEPOSIT', 'Deposit', 0, 0, 0, 0);

-- Ticket prices per tour; IDITEM is the price code. SUNV is the one voucher price.
CREATE TABLE TMPRICE (
	IDTOUR  VARCHAR(12) NOT NULL,
	IDITEM  VARCHAR(12) NOT NULL,
	IDPRCAT VARCHAR(12),
	DESCR   VARCHAR(60),
	PRICE   DECIMAL(19,3) DEFAULT 0,
	PRIMARY KEY (IDTOUR, IDITEM)
);
INSERT INTO TMPRICE VALUES ('SUNSET', 'SUNA', 'ADULT', 'Sunset Cruise Adult', 45);
INSERT INTO TMPRICE VALUES ('SUNSET', 'SUNC', 'CHILD', 'Sunset Cruise Child', 25);
INSERT INTO TMPRICE VALUES ('SUNSET', 'SUNV', 'VOUCHER', 'Sunset Cruise Voucher', 40);
INSERT INTO TMPRICE VALUES ('SNORKEL', 'SNKA', 'ADULT', 'Snorkel Trip Adult', 60);
INSERT INTO TMPRICE VALUES ('SNORKEL', 'SNKC', 'CHILD', 'Snorkel Trip Child', 35);
INSERT INTO TMPRICE VALUES ('SUBSEA', 'SUBA', 'ADULT', 'Submarine Dive Adult', 90);
INSERT INTO TMPRICE VALUES ('SUBSEA', 'SUBC', 'CHILD', 'Submarine Dive Child', 50);

-- Payment types. CHANGE: the register gives change; FCURN: paid in US dollars, converted at
-- TMOPT.EXRATE.
CREATE TABLE TMPTYPES (
	IDPYMT VARCHAR(12) NOT NULL PRIMARY KEY,
	DESCR  VARCHAR(60),
	ACTIVE SMALLINT DEFAULT 1,
	CHANGE SMALLINT DEFAULT 0,
	FCURN  SMALLINT DEFAULT 0
);
INSERT INTO TMPTYPES VALUES ('CARD', 'Credit Card', 1, 0, 0);
INSERT INTO TMPTYPES VALUES ('CASH', 'Cash', 1, 1, 0);
INSERT INTO TMPTYPES VALUES ('USD', 'US Dollars', 1, 1, 1);

-- Options row T01: exchange rate (local currency per US dollar), the register's tax group and
-- the buyer's tax class for each of the group's five authorities.
CREATE TABLE TMOPT (
	IDOPT      VARCHAR(6) NOT NULL PRIMARY KEY,
	EXRATE     DECIMAL(19,7) DEFAULT 1,
	CODETAXGRP VARCHAR(12),
	TAXSTTS1   SMALLINT DEFAULT 0, TAXSTTS2 SMALLINT DEFAULT 0, TAXSTTS3 SMALLINT DEFAULT 0, TAXSTTS4 SMALLINT DEFAULT 0, TAXSTTS5 SMALLINT DEFAULT 0
);
INSERT INTO TMOPT VALUES ('T01', 1.35, 'VAT', 1, 1, 1, 1, 1);

-- Taxes: group VAT has one authority, VAT. A category's tax class for an authority (TMPRCTT.TAXSTTS)
-- picks the ITEMRATEn column of the authority's rate for the buyer class; the rates are
-- percentages. Deposits have no class, so they are not taxed.
CREATE TABLE TXGRP (
	IDGROUP    VARCHAR(12) NOT NULL,
	TTYPE      SMALLINT NOT NULL,
	GROUPID    VARCHAR(12),
	AUTHORITY1 VARCHAR(12), AUTHORITY2 VARCHAR(12), AUTHORITY3 VARCHAR(12), AUTHORITY4 VARCHAR(12), AUTHORITY5 VARCHAR(12),
	PRIMARY KEY (IDGROUP, TTYPE)
);
INSERT INTO TXGRP VALUES ('VAT', 1, 'VAT', 'VAT', '', '', '', '');

CREATE TABLE TXRATE (
	AUTHORITY  VARCHAR(12) NOT NULL,
	TTYPE      SMALLINT NOT NULL,
	BUYERCLASS SMALLINT NOT NULL,
	ITEMRATE1  DECIMAL(15,5) DEFAULT 0, ITEMRATE2 DECIMAL(15,5) DEFAULT 0, ITEMRATE3 DECIMAL(15,5) DEFAULT 0,
	ITEMRATE4  DECIMAL(15,5) DEFAULT 0, ITEMRATE5 DECIMAL(15,5) DEFAULT 0, ITEMRATE6 DECIMAL(15,5) DEFAULT 0,
	ITEMRATE7  DECIMAL(15,5) DEFAULT 0, ITEMRATE8 DECIMAL(15,5) DEFAULT 0, ITEMRATE9 DECIMAL(15,5) DEFAULT 0,
	ITEMRATE10 DECIMAL(15,5) DEFAULT 0,
	PRIMARY KEY (AUTHORITY, TTYPE, BUYERCLASS)
);
INSERT INTO TXRATE (AUTHORITY, TTYPE, BUYERCLASS, ITEMRATE1) VALUES ('VAT', 1, 1, 7.5);

CREATE TABLE TMPRCTT (
	IDPRCAT   VARCHAR(12) NOT NULL,
	CODETAX   VARCHAR(12) NOT NULL,
	TAXSTTS   SMALLINT DEFAULT 0,
	SWTAXINCL SMALLINT DEFAULT 0,
	PRIMARY KEY (IDPRCAT, CODETAX)
);
INSERT INTO TMPRCTT VALUES ('ADULT', 'VAT', 1, 0);
INSERT INTO TMPRCTT VALUES ('CHILD', 'VAT', 1, 0);
INSERT INTO TMPRCTT VALUES ('DRINK', 'VAT', 1, 0);
INSERT INTO TMPRCTT VALUES ('VOUCHER', 'VAT', 1, 0);

-- Users and rights. OPENPASS is the password. CSAUTH gives each user a profile in the company
-- (the AccpacData setting) for program TM; CSSEC lists the rights (RESOURCEID) of each profile
-- for program version 10A. ADMIN/ADMIN has every right; CLERK/CLERK cannot refund, close the
-- register or lock trips.
CREATE TABLE TMUSER (
	USERID   VARCHAR(12) NOT NULL PRIMARY KEY,
	USERNAME VARCHAR(60),
	OPENPASS VARCHAR(12)
);
INSERT INTO TMUSER VALUES ('ADMIN', 'Administrator', 'ADMIN');
INSERT INTO TMUSER VALUES ('CLERK', 'Register Clerk', 'CLERK');

CREATE TABLE CSAUTH (
	USERID    VARCHAR(8) NOT NULL,
	COMPANYID VARCHAR(6) NOT NULL,
	PGMID     VARCHAR(2) NOT NULL,
	PROFILEID VARCHAR(8),
	PRIMARY KEY (USERID, COMPANYID, PGMID)
);
INSERT INTO CSAUTH VALUES ('ADMIN', 'TORDAT', 'TM', 'ADMIN');
INSERT INTO CSAUTH VALUES ('CLERK', 'TORDAT', 'TM', 'CLERK');

CREATE TABLE CSSEC (
	PGMID      VARCHAR(2) NOT NULL,
	PGMVER     VARCHAR(3) NOT NULL,
	PROFILEID  VARCHAR(8) NOT NULL,
	RESOURCEID VARCHAR(8) NOT NULL,
	PRIMARY KEY (PGMID, PGMVER, PROFILEID, RESOURCEID)
);
INSERT INTO CSSEC VALUES ('TM', '10A', 'ADMIN', 'TMPRVFLG');
INSERT INTO CSSEC VALUES ('TM', '10A', 'ADMIN', 'TMDISCNT');
INSERT INTO CSSEC VALUES ('TM', '10A', 'ADMIN', 'TMREFUND');
INSERT INTO CSSEC VALUES ('TM', '10A', 'ADMIN', 'TMCLIENT');
INSERT INTO CSSEC VALUES ('TM', '10A', 'ADMIN', 'TMLOCK');
INSERT INTO CSSEC VALUES ('TM', '10A', 'ADMIN', 'TMCLOSE');
INSERT INTO CSSEC VALUES ('TM', '10A', 'CLERK', 'TMPRVFLG');
INSERT INTO CSSEC VALUES ('TM', '10A', 'CLERK', 'TMDISCNT');
INSERT INTO CSSEC VALUES ('TM', '10A', 'CLERK', 'TMCLIENT');

-- ---------------------------------------------------------------------------------------------
-- Tables kept by the web service stand-in: trips, bookings, posted invoices, server messages
-- ---------------------------------------------------------------------------------------------

