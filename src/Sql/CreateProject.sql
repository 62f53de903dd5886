create table HydraulicModels (CalculationSchemeId integer not null);
create table Sections (SectionId integer primary key, XCoordinate real not null, YCoordinate real not null);
create table DesignTables (SectionId integer not null, MechanismId integer not null, LayerId integer not null, AlternativeId integer not null, Beta real not null);
create table Files (FileName text primary key, Content blob);
