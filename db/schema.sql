-- 树配置表（PostgreSQL，代替 SQL Server）

CREATE TABLE SF_TreeInfo (
    STI_ID serial PRIMARY KEY,
    STI_Code varchar(50),
    STI_Title varchar(500),
    STI_Url varchar(500),
    STI_IsCheckbox int,
    STI_Date timestamp DEFAULT now()
);

CREATE TABLE SF_TreeLayer (
    STL_ID serial PRIMARY KEY,
    STI_ID int,
    STL_LayerIndex int,
    STL_LayerName varchar(100),
    STL_Select text,
    STL_KeyField varchar(100),
    STL_NodeName varchar(100),
    STL_Recursive int,
    STL_NodeType varchar(100),
    STL_URL varchar(500),
    STL_State varchar(500)
);

-- SQL Server 的 ISNULL(值, 替代值)
CREATE FUNCTION ISNULL(anyelement, anyelement) RETURNS anyelement
    AS 'SELECT COALESCE($1, $2)' LANGUAGE sql IMMUTABLE;
