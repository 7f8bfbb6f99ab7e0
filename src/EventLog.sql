CREATE TABLE EventLog (
    CVid uuid PRIMARY KEY,
    CVuserId uuid,
    CVtype int,
    CVmessageKey text,
    CVparamData text,
    CVtimestamp timestamp,
    CVversion int,
    CVisRemoved int
);
