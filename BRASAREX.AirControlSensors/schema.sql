-- Tables of the airflow monitoring database that DataProvider.cs reads and writes (PostgreSQL):
-- the sensors, the measurement packages (one row a reading time) and each sensor's reading in a
-- package. Dates are whole seconds; readings lie within +-999999.99 (AirControlMeasurement.QMaxValue).

create table sensors (
    id integer primary key,
    sensor_name varchar(255) not null
);

create table measurements (
    "date" timestamp primary key
);

create table sensor_data (
    sensor_id integer not null,
    "date" timestamp not null,
    discharge numeric(8, 2) not null,
    primary key (sensor_id, "date")
);
