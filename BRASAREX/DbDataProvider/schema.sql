-- Tables of the mine database that DataProvider.cs reads and writes (PostgreSQL).
-- Identifiers are Guids stored as their 16 bytes (Guid.ToByteArray); schema and document
-- contents are bytes (the schema gzipped). With the DbSchema app setting the tables are read as
-- <DbSchema>.<table>.

create table mines (
    id bytea primary key,
    name varchar(255) not null
);

create table schemas (
    id bytea primary key,
    mine_id bytea not null,
    name varchar(255) not null,
    last_modified_by varchar(255),
    last_modified_on timestamp,
    content bytea
);

create table documents (
    id bytea primary key,
    plan_id bytea not null,
    file_name varchar(1024) not null,
    internal_file_name varchar(255) not null,
    doc_type numeric(10) not null,
    custom_fields text,
    content bytea
);
