-- Tours.mdb: the lookup database the client reads (tours, equipment, prices, users, rights, taxes),
-- and the tables the web service stand-in (stubs/TourService) keeps. SQLite; the build runs it
-- through sqlite3 when the file is missing.

-- ---------------------------------------------------------------------------------------------
-- Lookup tables read by the client
-- ---------------------------------------------------------------------------------------------



-- ---------------------------------------------------------------------------------------------
-- Tables kept by the web service stand-in: trips, bookings, posted invoices, server messages
-- ---------------------------------------------------------------------------------------------

