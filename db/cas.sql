-- The CAS database: users and doctors, with two sample accounts. Safe to run again.
CREATE TABLE IF NOT EXISTS Doctor (
    DoCode  varchar(10) PRIMARY KEY,
    DocName varchar(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS UserProfile (
    UserCode varchar(10) PRIMARY KEY,
    UserName varchar(50) NOT NULL UNIQUE,
    Password varchar(50) NOT NULL,
    DoCode   varchar(10) REFERENCES Doctor (DoCode)
);

INSERT INTO Doctor (DoCode, DocName) VALUES ('D001', 'JOHN SMITH') ON CONFLICT DO NOTHING;
INSERT INTO UserProfile (UserCode, UserName, Password, DoCode) VALUES
    ('U001', 'jsmith', 'lock123', 'D001'),
    ('U002', 'frontdesk', 'desk123', NULL)
ON CONFLICT DO NOTHING;
