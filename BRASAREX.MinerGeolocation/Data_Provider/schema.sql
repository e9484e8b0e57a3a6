-- Tables of the positioning system's database that DataProvider.cs reads (PostgreSQL): object
-- classes, devices (sensors are of type 2000000008), workers (surname, first-name and patronymic
-- initials), the journal of registrations (devdata) and the last registration of each device
-- (oper_devdata).

create table objclass (
    id integer primary key,
    name varchar(255) not null
);

create table devices (
    id integer primary key,
    info varchar(255),
    fk_objclas integer references objclass (id),
    fk_devtype integer not null
);

create table worker (
    id integer primary key,
    tabnomer varchar(20),
    name varchar(255) not null,
    secondname varchar(255),
    surrname varchar(255)
);

create table devdata (
    fk_devices integer not null references devices (id),
    fk_worker integer references worker (id),
    fk_objclass integer references objclass (id),
    mydate date not null,
    mytime time not null
);

create table oper_devdata (
    fk_devices integer not null references devices (id),
    fk_worker integer references worker (id),
    fk_objclass integer references objclass (id),
    mydate date not null,
    mytime time not null
);
