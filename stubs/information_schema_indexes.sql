-- Stand-in: PostgreSQL has no information_schema.indexes, which
-- DatabaseContextOdbcPostgreSql.GetIndexList reads. This view gives it those columns over
-- PostgreSQL's own catalog (one row per index column). Run as a superuser in the database.
CREATE OR REPLACE VIEW information_schema.indexes AS
SELECT current_database()::text AS table_catalog,
       n.nspname::text AS table_schema,
       t.relname::text AS table_name,
       CASE WHEN x.indisunique THEN 0 ELSE 1 END AS non_unique,
       i.relname::text AS index_name,
       k.ordinal_position::integer AS ordinal_position,
       a.attname::text AS column_name
FROM pg_index x
JOIN pg_class t ON t.oid = x.indrelid
JOIN pg_class i ON i.oid = x.indexrelid
JOIN pg_namespace n ON n.oid = t.relnamespace
CROSS JOIN LATERAL unnest(x.indkey::smallint[]) WITH ORDINALITY AS k(attnum, ordinal_position)
JOIN pg_attribute a ON a.attrelid = t.oid AND a.attnum = k.attnum;
GRANT SELECT ON information_schema.indexes TO PUBLIC;
