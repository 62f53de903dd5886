insert into HydraulicModels (CalculationSchemeId) values (1);
insert into Sections (SectionId, XCoordinate, YCoordinate) values (425, 0.5, 0.5);
insert into DesignTables (SectionId, MechanismId, LayerId, AlternativeId, Beta) values (425, 1, 1, 1, 1.5);
