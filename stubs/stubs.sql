-- Tables of the stand-in ReaderUtils library (stubs/Library/ReaderUtils.cs).
CREATE TABLE IF NOT EXISTS agent_heartbeat (
  module VARCHAR(64) NOT NULL PRIMARY KEY,
  active TINYINT(1) NOT NULL,
  message VARCHAR(255) NOT NULL,
  intervalMinutes INT NOT NULL,
  beat DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS sources (
  ID INT AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(255) NOT NULL,
  secondName VARCHAR(255) NOT NULL,
  type VARCHAR(32) NOT NULL,
  url VARCHAR(255) NOT NULL
);
