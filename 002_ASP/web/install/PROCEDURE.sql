CREATE PROCEDURE SP_Pagination
    @TableNames varchar(200),
    @PrimaryKey varchar(100),
    @Order varchar(200),
    @CurrentPage int,
    @PageSize int,
    @Fields varchar(200),
    @Filter varchar(200),
    @Group varchar(200)
AS
BEGIN
    DECLARE @Where varchar(220)
    DECLARE @And varchar(220)
    DECLARE @GroupBy varchar(220)
    DECLARE @Sql varchar(4000)
    SET @Where = ''
    SET @And = ''
    IF @Filter <> ''
    BEGIN
        SET @Where = ' where ' + @Filter
        SET @And = ' and (' + @Filter + ')'
    END
    SET @GroupBy = ''
    IF @Group <> ''
        SET @GroupBy = ' group by ' + @Group
    IF @Order = ''
        SET @Order = @PrimaryKey
    IF @CurrentPage = 0
        SET @Sql = 'select top ' + CAST(@PageSize AS varchar(10)) + ' ' + @Fields + ' from ' + @TableNames
            + @Where + @GroupBy + ' order by ' + @Order
    ELSE
        SET @Sql = 'select top ' + CAST(@PageSize AS varchar(10)) + ' ' + @Fields + ' from ' + @TableNames
            + ' where ' + @PrimaryKey + ' not in (select top ' + CAST(@CurrentPage * @PageSize AS varchar(10)) + ' ' + @PrimaryKey
            + ' from ' + @TableNames + @Where + @GroupBy + ' order by ' + @Order + ')'
            + @And + @GroupBy + ' order by ' + @Order
    EXEC (@Sql)
END
