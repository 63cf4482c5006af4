/*
 * Runs the sales dashboard queries. Each method builds one SQL text, runs it through a new
 * data-access object and returns the resulting DataTable; update is the one method that writes.
 * Most reports filter KitchPOSH sales headers by a day range, and most also by branch, rounding
 * every amount to two decimals before summing. alldt, allt1 and INVT first stage partial totals in
 * a table variable, then subtract them from a second pass in the same batch. Month and allt1 go
 * through DataAccessLayer1, whose query names the POS database RMM5 explicitly; the rest use
 * DataAccessLayer.
 */
using System;
using DASHBOED.DAL;
using System.Data;
namespace DASHBOED.BL
{
    /// <summary>
    /// Holds no fields. Every method creates its own DataAccessLayer or DataAccessLayer1, so calls
    /// share no state here and can run in any order.
    /// </summary>
    class CLS_SALER
    {

        /// <summary>
        /// The inner join keeps only branches that also have a KitchBrchImgSiz row; the columns are
        /// BranchId and Name.
        /// </summary>
        public DataTable Branch()
        {
            DataAccessLayer DAL = new DataAccessLayer();
            DataTable ds = new DataTable();
            ds.Clear();
            string sql = "SELECT        dbo.KitchBrchImgSiz.BranchId, dbo.BranchsTable.Name FROM            dbo.KitchBrchImgSiz INNER JOIN       dbo.BranchsTable ON dbo.KitchBrchImgSiz.BranchId = dbo.BranchsTable.ID";
            ds = DAL.SelectDataTEXT(sql);
            return ds;
        }

        /// <summary>
        /// Reads the month lookup (id, name_mo) through DataAccessLayer1. allt1 matches tb_month.id
        /// against the same month number it compares with MONTH(Dt).
        /// </summary>
        public DataTable Month()
        {
            DataAccessLayer1 DAL = new DataAccessLayer1();
            DataTable ds = new DataTable();
            ds.Clear();
            string sql = "SELECT       [id] ,[name_mo] FROM [dbo].[tb_month] ";
            ds = DAL.SelectDataTEXT(sql);
            return ds;
        }


        /// <summary>
        /// Totals per sale type for one branch, keeping sale type 4 plus every type with a non-zero
        /// ComisPerc; there is one row per type, ordered by sale type Id.
        /// </summary>
        public DataTable Tatbek(int id, DateTime D1, DateTime D2)
        {
            DataAccessLayer DAL = new DataAccessLayer();
            DataTable ds = new DataTable();
            ds.Clear();
            // Only the date part of D1 and D2 is used. The range runs from 00:00:01 on D1 to
            // 23:59:59 on D2, with both ends included by BETWEEN, so a sale stamped exactly
            // midnight on D1 falls outside it. Each amount is rounded to two places before SUM, so
            // 1.114 + 1.114 gives 1.11 + 1.11 = 2.22, not 2.23. The other report queries use the
            // same range and rounding.
            string sql = @"SELECT        dbo.KitchSalTypes.AraName,SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Gross,2),   128)) AS Gross, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Tax,2),   128)) AS Tax, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Net,2),   128)) AS Net FROM            dbo.KitchPOSH INNER JOIN    dbo.BranchsTable ON dbo.KitchPOSH.BranchId = dbo.BranchsTable.ID INNER JOIN  dbo.KitchSalTypes ON dbo.KitchPOSH.SalType = dbo.KitchSalTypes.Id where   ( dbo.KitchSalTypes.Id=4 or dbo.KitchSalTypes.ComisPerc <>0 ) and dbo.BranchsTable.ID='" + id + "' and (dbo.KitchPOSH.Dt BETWEEN '" + D1.ToString("yyyy-MM-dd 00:00:01.000") + "' AND '" + D2.ToString("yyyy-MM-dd 23:59:59.000") + "')    GROUP BY dbo.KitchSalTypes.Id, dbo.KitchSalTypes.AraName order by dbo.KitchSalTypes.Id";
            ds = DAL.SelectDataTEXT(sql);
            return ds;
        }



        /// <summary>
        /// Returns per-branch totals over all branches for the day range as ID, AraName (the branch
        /// name), Gross, Tax and Net.
        /// </summary>
        public DataTable alldt(DateTime D1, DateTime D2)
        {
            DataAccessLayer DAL = new DataAccessLayer();
            DataTable ds = new DataTable();
            ds.Clear();
            // The first SELECT stores, per branch, the totals of sale types with AffbySal = 0 in
            // @total_shart. The second SELECT sums every sale of the branch, adding ExtAmt and
            // taking off DiscAmt for Gross and Net, then subtracts the stored totals. A branch
            // with 1000 of adjusted gross and 200 in AffbySal = 0 types reports Gross 800. The
            // joins to @total_shart and KitchBrchImgSiz are inner, so a branch with no AffbySal =
            // 0 sales in the range, or no KitchBrchImgSiz row, is left out.
            string sql = @"declare @total_shart table([Id_Branch] [int] NOT NULL,[Gross1] [float] NULL,[Tax1] [float] NULL,[NAT1] [float] NULL) declare  @id_branch  int declare  @Gross1  float declare  @TAX1  float declare  @NAT1  float insert into @total_shart 	SELECT        dbo.BranchsTable.ID,SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Gross,2),   128)) AS Gross, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Tax,2),   128)) AS Tax, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Net,2),   128)) AS Net FROM            dbo.KitchPOSH INNER JOIN    dbo.BranchsTable ON dbo.KitchPOSH.BranchId = dbo.BranchsTable.ID INNER JOIN  dbo.KitchSalTypes ON dbo.KitchPOSH.SalType = dbo.KitchSalTypes.Id where (dbo.KitchPOSH.Dt BETWEEN '" + D1.ToString("yyyy-MM-dd 00:00:01.000") + "' AND '" + D2.ToString("yyyy-MM-dd 23:59:59.000") + "') and dbo.KitchSalTypes.AffbySal =0  GROUP BY dbo.BranchsTable.ID  SELECT        dbo.BranchsTable.ID,dbo.BranchsTable.Name as AraName, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Gross+dbo.KitchPOSH.ExtAmt-KitchPOSH.DiscAmt,2),   128)) - convert(numeric(10,2),round(t.Gross1,2),   128) AS Gross, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Tax,2),   128)) - convert(numeric(10,2),round(t.Tax1,2),   128) AS Tax, SUM(convert(numeric(10,2),round((dbo.KitchPOSH.Net+dbo.KitchPOSH.ExtAmt-KitchPOSH.DiscAmt),2),   128)) - convert(numeric(10,2),round(t.NAT1,2),   128) AS Net FROM            dbo.KitchPOSH INNER JOIN   dbo.BranchsTable ON dbo.KitchPOSH.BranchId = dbo.BranchsTable.ID INNER JOIN  dbo.KitchBrchImgSiz ON dbo.BranchsTable.ID = dbo.KitchBrchImgSiz.BranchId 	INNER JOIN @total_shart as t on t.Id_Branch=dbo.BranchsTable.ID where (dbo.KitchPOSH.Dt BETWEEN '" + D1.ToString("yyyy-MM-dd 00:00:01.000") + "' AND '" + D2.ToString("yyyy-MM-dd 23:59:59.000") + "') and dbo.BranchsTable.ID=t.Id_Branch group by dbo.BranchsTable.Name,t.Gross1,t.NAT1,t.Tax1,dbo.BranchsTable.ID order by dbo.BranchsTable.ID";

            ds = DAL.SelectDataTEXT(sql);
            return ds;
        }

        /// <summary>
        /// Compares each branch's sales for one month with its target. id is a month number matched
        /// against MONTH(Dt) with no year filter, so the same month of every year is summed.
        /// </summary>
        public DataTable allt1(int id)
        {
            DataAccessLayer1 DAL = new DataAccessLayer1();
            DataTable ds = new DataTable();
            ds.Clear();
            // The first pass fills @total_shart per branch with the AffbySal = 0 totals and the
            // target row from tb_target and tb_tar, including each tb_tar percentage column
            // applied to tb_tar.Amont. The final SELECT keeps only rows where the branch equals
            // the target's id_br. It returns Amon (the tb_tar amount), the adjusted Gross minus
            // the AffbySal = 0 gross, and kk: that Gross as a percentage of Amon, rounded to two
            // places. For example, 7500 against an Amon of 10000 gives 75.00. Amon must be
            // non-zero for kk to be computed.
            string sql = @"declare @total_shart table
        ([Id_Branch][int] NOT NULL,

        [Gross1] [float] NULL,
		[Tax1][float] NULL,
		[NAT1][float] NULL,
		[id_br][int] NOT NULL,

        [id_mo] [int]  NULL,
		[Amont][float] NULL,
		[on_h][int] NULL,
		[Amon][float] NULL,
		[Mah][int] NULL,
		[Mah1][float] NULL,
		[safar][int] NULL,
		[safar1][float] NULL,
		[tawsel][int] NULL,
		[tawsel1][float] NULL,
		[aoael][int] NULL,
		[aoael1][float] NULL,
		[matbh][int] NULL,
		[matbh1][float] NULL,
		[easha][int] NULL,
		[easha1][float] NULL,
		[taek][int] NULL,
		[taek1][float] NULL,
		[name_m][nvarchar] (50) NULL)
		 declare @id_branch  int
         declare  @Gross1  float
         declare  @TAX1  float
         declare  @NAT1  float
         declare @id_br int
        declare @id_mo int
        declare  @Amont  float
        declare @on_h int
        declare  @Amon  float
        declare @Mah int
        declare  @Mah1  float
        declare @safar int
        declare  @safar1  float
        declare @tawsel int
        declare  @tawsel1  float
        declare @aoael int
        declare  @aoael1  float
        declare @matbh int
        declare  @matbh1  float
        declare @easha int
        declare  @easha1  float
        declare @taek int
        declare  @taek1  float
        declare  @name_m nvarchar(50)
		 insert into @total_shart
         SELECT[RMM5].dbo.BranchsTable.ID,
		SUM(convert(numeric(10, 2), round([RMM5].dbo.KitchPOSH.Gross, 2), 128)) AS Gross,
         SUM(convert(numeric(10, 2), round([RMM5].dbo.KitchPOSH.Tax, 2), 128)) AS Tax,
          SUM(convert(numeric(10, 2), round([RMM5].dbo.KitchPOSH.Net, 2), 128)) AS Net,
          dbo.tb_tar.id_br, dbo.tb_tar.id_mo, CONVERT(numeric(10, 2), ROUND(dbo.tb_target.Amont, 2)) AS Amont, dbo.tb_target.on_h, CONVERT(numeric(10, 2), ROUND(dbo.tb_tar.Amont, 2)) AS Amon, dbo.tb_tar.Mah, 
                         CONVERT(numeric(10, 2), ROUND(dbo.tb_tar.Amont * (dbo.tb_tar.Mah / 100), 2)) AS Mah1, dbo.tb_tar.safar, CONVERT(numeric(10, 2), ROUND(dbo.tb_tar.Amont * (dbo.tb_tar.safar / 100), 2)) AS safar1, dbo.tb_tar.tawsel, 
                         CONVERT(numeric(10, 2), ROUND(dbo.tb_tar.Amont * (dbo.tb_tar.tawsel / 100), 2)) AS tawsel1, dbo.tb_tar.aoael, CONVERT(numeric(10, 2), ROUND(dbo.tb_tar.Amont * (dbo.tb_tar.aoael / 100), 2)) AS aoael1, dbo.tb_tar.matbh, 
                         CONVERT(numeric(10, 2), ROUND(dbo.tb_tar.Amont * (dbo.tb_tar.matbh / 100), 2)) AS matbh1, dbo.tb_tar.easha, CONVERT(numeric(10, 2), ROUND(dbo.tb_tar.Amont * (dbo.tb_tar.easha / 100), 2)) AS easha1, dbo.tb_tar.taek, 
                         CONVERT(numeric(10, 2), ROUND(dbo.tb_tar.Amont * (dbo.tb_tar.taek / 100), 2)) AS taek1, dbo.tb_month.name_mo
           FROM[RMM5].dbo.KitchPOSH INNER JOIN
               [RMM5].dbo.BranchsTable ON[RMM5].dbo.KitchPOSH.BranchId = [RMM5].dbo.BranchsTable.ID INNER JOIN
                 [RMM5].dbo.KitchSalTypes ON[RMM5].dbo.KitchPOSH.SalType = [RMM5].dbo.KitchSalTypes.Id inner join

                 dbo.tb_target on[RMM5].dbo.KitchPOSH.BranchId = dbo.tb_target.id_br inner join

                 dbo.tb_tar ON dbo.tb_target.id_mo = dbo.tb_tar.id_mo INNER JOIN
                 dbo.tb_month ON dbo.tb_target.id_mo = dbo.tb_month.id

                 where(MONTH( [RMM5].dbo.KitchPOSH.Dt) = '" + id + @"' ) and(MONTH( [RMM5].dbo.KitchPOSH.Dt) = dbo.tb_target.id_mo )   and [RMM5].dbo.KitchSalTypes.AffbySal = 0  GROUP BY[RMM5].dbo.BranchsTable.ID,dbo.tb_tar.id_br,dbo.tb_tar.id_mo,dbo.tb_target.Amont,dbo.tb_target.on_h ,dbo.tb_tar.Amont,dbo.tb_tar.Mah,dbo.tb_tar.safar,dbo.tb_tar.tawsel,dbo.tb_tar.aoael,dbo.tb_tar.matbh,dbo.tb_tar.easha,dbo.tb_tar.taek,dbo.tb_month.name_mo SELECT[RMM5].dbo.BranchsTable.ID,	[RMM5].dbo.BranchsTable.Name as AraName,t.name_m,	convert(numeric(10, 2), round(t.Amon, 2), 128) as Amon,  SUM(convert(numeric(10, 2), round([RMM5].dbo.KitchPOSH.Gross +[RMM5].dbo.KitchPOSH.ExtAmt - KitchPOSH.DiscAmt, 2), 128)) -convert(numeric(10, 2), round(t.Gross1, 2), 128) AS Gross,  convert(numeric(10, 2), round((SUM(convert(numeric(10, 2), round([RMM5].dbo.KitchPOSH.Gross +[RMM5].dbo.KitchPOSH.ExtAmt - KitchPOSH.DiscAmt, 2), 128)) - convert(numeric(10, 2), round(t.Gross1, 2), 128)) / convert(numeric(10, 2), round(t.Amon, 2), 128) * 100, 2),   128) as kk  FROM[RMM5].dbo.KitchPOSH INNER JOIN[RMM5].dbo.BranchsTable ON[RMM5].dbo.KitchPOSH.BranchId = [RMM5].dbo.BranchsTable.ID INNER JOIN [RMM5].dbo.KitchBrchImgSiz ON[RMM5].dbo.BranchsTable.ID = [RMM5].dbo.KitchBrchImgSiz.BranchId     INNER JOIN  @total_shart as t on t.Id_Branch =[RMM5].dbo.BranchsTable.ID   where(MONTH( [RMM5].dbo.KitchPOSH.Dt) = '" + id + @"' ) and[RMM5].dbo.BranchsTable.ID = t.id_br  group by[RMM5].dbo.BranchsTable.Name,t.Amon,t.name_m,t.Gross1,[RMM5].dbo.BranchsTable.ID   order by[RMM5].dbo.BranchsTable.ID";

            ds = DAL.SelectDataTEXT(sql);
            return ds;
        }
        /// <summary>
        /// Per-sale-type totals for one branch and range, limited to types with AffbySal = 0, with
        /// one row per AraName.
        /// </summary>
        public DataTable talef(int id, DateTime D1, DateTime D2)
        {
            DataAccessLayer DAL = new DataAccessLayer();
            DataTable ds = new DataTable();
            ds.Clear();
            string sql = @"SELECT        dbo.KitchSalTypes.AraName,SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Gross,2),   128)) AS Gross, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Tax,2),   128)) AS Tax, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Net,2),   128)) AS Net FROM            dbo.KitchPOSH INNER JOIN    dbo.BranchsTable ON dbo.KitchPOSH.BranchId = dbo.BranchsTable.ID INNER JOIN  dbo.KitchSalTypes ON dbo.KitchPOSH.SalType = dbo.KitchSalTypes.Id where dbo.BranchsTable.ID='" + id + "' and (dbo.KitchPOSH.Dt BETWEEN '" + D1.ToString("yyyy-MM-dd 00:00:01.000") + "' AND '" + D2.ToString("yyyy-MM-dd 23:59:59.000") + "') and dbo.KitchSalTypes.AffbySal =0  GROUP BY dbo.KitchSalTypes.AraName";
            ds = DAL.SelectDataTEXT(sql);
            return ds;
        }

        /// <summary>
        /// Per-sale-type totals for one branch and range over sale types whose ExpAccMstrType is 2.
        /// The branch is filtered on KitchPOSH.BranchId rather than BranchsTable.ID, which the
        /// inner join makes equal.
        /// </summary>
        public DataTable easha(int id, DateTime D1, DateTime D2)
        {
            DataAccessLayer DAL = new DataAccessLayer();
            DataTable ds = new DataTable();
            ds.Clear();
            string sql = @"SELECT       dbo.KitchSalTypes.AraName,   SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Gross,2),   128)) AS Gross, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Tax,2),   128)) AS Tax, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Net,2),   128)) AS Net FROM            dbo.KitchPOSH INNER JOIN    dbo.BranchsTable ON dbo.KitchPOSH.BranchId = dbo.BranchsTable.ID INNER JOIN  dbo.KitchSalTypes ON dbo.KitchPOSH.SalType = dbo.KitchSalTypes.Id where dbo.KitchPOSH.BranchId = '" + id + "' and (dbo.KitchPOSH.Dt BETWEEN '" + D1.ToString("yyyy-MM-dd 00:00:01.000") + "' AND '" + D2.ToString("yyyy-MM-dd 23:59:59.000") + "') and  dbo.KitchSalTypes.ExpAccMstrType =2  group by dbo.KitchSalTypes.AraName";
            ds = DAL.SelectDataTEXT(sql);
            return ds;
        }


        /// <summary>
        /// Same as easha but narrowed to sale type 9, so it returns that type's totals, or no row
        /// when nothing matches in the range.
        /// </summary>
        public DataTable easha1(int id, DateTime D1, DateTime D2)
        {
            DataAccessLayer DAL = new DataAccessLayer();
            DataTable ds = new DataTable();
            ds.Clear();
            string sql = @"SELECT       dbo.KitchSalTypes.AraName,   SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Gross,2),   128)) AS Gross, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Tax,2),   128)) AS Tax, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Net,2),   128)) AS Net FROM            dbo.KitchPOSH INNER JOIN    dbo.BranchsTable ON dbo.KitchPOSH.BranchId = dbo.BranchsTable.ID INNER JOIN  dbo.KitchSalTypes ON dbo.KitchPOSH.SalType = dbo.KitchSalTypes.Id where dbo.KitchPOSH.BranchId = '" + id + "' and (dbo.KitchPOSH.Dt BETWEEN '" + D1.ToString("yyyy-MM-dd 00:00:01.000") + "' AND '" + D2.ToString("yyyy-MM-dd 23:59:59.000") + "') and  dbo.KitchSalTypes.ExpAccMstrType =2 and dbo.KitchSalTypes.Id=9  group by dbo.KitchSalTypes.AraName";
            ds = DAL.SelectDataTEXT(sql);
            return ds;
        }
        /// <summary>
        /// Totals of sale type 4 alone for one branch and range, giving one row per AraName of that
        /// type.
        /// </summary>
        public DataTable Tatbek1(int id, DateTime D1, DateTime D2)
        {
            DataAccessLayer DAL = new DataAccessLayer();
            DataTable ds = new DataTable();
            ds.Clear();
            string sql = @"SELECT        dbo.KitchSalTypes.AraName,SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Gross,2),   128)) AS Gross, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Tax,2),   128)) AS Tax, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Net,2),   128)) AS Net FROM            dbo.KitchPOSH INNER JOIN    dbo.BranchsTable ON dbo.KitchPOSH.BranchId = dbo.BranchsTable.ID INNER JOIN  dbo.KitchSalTypes ON dbo.KitchPOSH.SalType = dbo.KitchSalTypes.Id where dbo.BranchsTable.ID='" + id + "' and (dbo.KitchPOSH.Dt BETWEEN '" + D1.ToString("yyyy-MM-dd 00:00:01.000") + "' AND '" + D2.ToString("yyyy-MM-dd 23:59:59.000") + "') and dbo.KitchSalTypes.ID =4  GROUP BY dbo.KitchSalTypes.AraName";
            ds = DAL.SelectDataTEXT(sql);
            return ds;
        }
        public DataTable INVT(int id, DateTime D1, DateTime D2)
        {
            DataAccessLayer DAL = new DataAccessLayer();
            DataTable ds = new DataTable();
            ds.Clear();
            // @total_shart holds Gross and Net with both ExtAmt and DiscAmt added, counting only
            // sales whose SalType matches a KitchSalTypes row. @total_shart1 holds the Name plus
            // Gross and Net with ExtAmt only, and its left join keeps sales without a sale type.
            // The final SELECT subtracts the first from the second per type, with ISNULL turning a
            // missing first total into 0, so 500 against 120 gives 380. Invoice types with no
            // sales in the range come through the full outer joins folded into one row whose ID
            // and AraName are null.
            string sql = @"declare @total_shart table([Id_Branch2] [int] NOT NULL,[Gross2] [float] NULL,[Tax2] [float] NULL,[NAT2] [float] NULL) declare  @id_branch2  int declare  @Gross2  float declare  @TAX2  float declare  @NAT2  float insert into @total_shart   SELECT      dbo.KitchInvTypes.InvType,  SUM(CONVERT(numeric(10, 2), ROUND(dbo.KitchPOSH.Gross+dbo.KitchPOSH.ExtAmt+KitchPOSH.DiscAmt, 2), 128)) AS Gross,  SUM(CONVERT(numeric(10, 2),  ROUND(dbo.KitchPOSH.Tax, 2), 128)) AS Tax, SUM(CONVERT(numeric(10, 2), ROUND(dbo.KitchPOSH.Net+dbo.KitchPOSH.ExtAmt+KitchPOSH.DiscAmt, 2), 128)) AS Net FROM            dbo.KitchPOSH INNER JOIN  dbo.BranchsTable ON dbo.KitchPOSH.BranchId = dbo.BranchsTable.ID INNER JOIN  dbo.KitchSalTypes ON dbo.KitchPOSH.SalType = dbo.KitchSalTypes.Id  INNER JOIN  dbo.KitchInvTypes ON dbo.KitchPOSH.InvType = dbo.KitchInvTypes.InvType  where dbo.KitchPOSH.BranchId = '" + id + "' and  (dbo.KitchPOSH.Dt BETWEEN '" + D1.ToString("yyyy-MM-dd 00:00:01.000") + "' AND '" + D2.ToString("yyyy-MM-dd 23:59:59.000") + "') GROUP BY dbo.BranchsTable.ID, dbo.KitchInvTypes.InvType  declare @total_shart1 table([Id_Branch] [int] NOT NULL,[AraName] [nvarchar] (100)  NULL,[Gross1] [float] NULL,[Tax1] [float] NULL,[NAT1] [float] NULL) declare  @id_branch  int declare  @AraName  nvarchar (100)  declare  @Gross1  float declare  @TAX1  float declare  @NAT1  float insert into @total_shart1    SELECT        dbo.KitchInvTypes.InvType,dbo.KitchInvTypes.Name, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Gross+dbo.KitchPOSH.ExtAmt,2),   128)) AS Gross, SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Tax,2),   128)) AS Tax,  SUM(convert(numeric(10,2),round(dbo.KitchPOSH.Net+dbo.KitchPOSH.ExtAmt,2),   128)) AS Net     FROM             dbo.KitchPOSH INNER JOIN   dbo.BranchsTable ON dbo.KitchPOSH.BranchId = dbo.BranchsTable.ID INNER JOIN   dbo.KitchInvTypes ON dbo.KitchPOSH.InvType = dbo.KitchInvTypes.InvType LEFT OUTER JOIN  dbo.KitchSalTypes ON dbo.KitchPOSH.SalType = dbo.KitchSalTypes.Id  where  dbo.KitchPOSH.BranchId = '" + id + "' and  (dbo.KitchPOSH.Dt BETWEEN '" + D1.ToString("yyyy-MM-dd 00:00:01.000") + "' AND '" + D2.ToString("yyyy-MM-dd 23:59:59.000") + "') GROUP BY dbo.KitchInvTypes.InvType,dbo.KitchInvTypes.Name  order by dbo.KitchInvTypes.InvType   SELECT        t1.Id_Branch as ID,t1.AraName, SUM(convert(numeric(10,2),round(t1.Gross1,2),   128))- isnull(SUM(convert(numeric(10,2),round(t.Gross2,2),   128)),0)AS Gross,  SUM(convert(numeric(10,2),round(t1.Tax1,2),   128))- isnull(SUM( convert(numeric(10,2),round(t.Tax2,2),   128)),0) AS Tax,  SUM(convert(numeric(10,2),round(t1.NAT1,2),   128))- isnull(SUM(convert(numeric(10,2),round(t.NAT2,2),   128)),0) AS Net     from @total_shart1 as t1  FULL OUTER JOIN  dbo.KitchInvTypes ON t1.Id_Branch = dbo.KitchInvTypes.InvType FULL OUTER JOIN @total_shart as t on t1.Id_Branch=t.Id_Branch2 group by t1.Id_Branch ,t1.AraName,t1.Gross1,t1.Tax1,t1.NAT1,t.Gross2,t.Tax2,t.NAT2";
            ds = DAL.SelectDataTEXT(sql);
            return ds;
        }
        /// <summary>
        /// Totals the sales lines of one branch and range by the parent category of each meal's
        /// category. The lines come from KitchPOSB, linked to the header by SysSeq.
        /// </summary>
        public DataTable Cat_g(int id, DateTime D1, DateTime D2)
        {
            DataAccessLayer DAL = new DataAccessLayer();
            DataTable ds = new DataTable();
            ds.Clear();
            // Gross sums Qty × Amt and QTE sums Qty × CategQty, each rounded per line, so 3 items
            // at 12.50 add 37.50. The parent category comes from a left join, so meals whose
            // category has no matching parent fall into one group whose AraName is null. Groups
            // are ordered by parent id.
            string sql = @"SELECT        SUM(CONVERT(numeric(10, 2), ROUND(dbo.KitchPOSB.Qty * dbo.KitchPOSB.Amt, 2), 128)) AS Gross, SUM(CONVERT(numeric(10, 2), ROUND(dbo.KitchPOSB.Qty * dbo.KitchMeals.CategQty, 2), 128))  AS QTE, dbo.KitchCat.Name AS AraName FROM            dbo.KitchPOSH INNER JOIN  dbo.BranchsTable ON dbo.KitchPOSH.BranchId = dbo.BranchsTable.ID INNER JOIN  dbo.KitchPOSB ON dbo.KitchPOSH.SysSeq = dbo.KitchPOSB.SysSeq INNER JOIN  dbo.KitchMeals ON dbo.KitchPOSB.Item = dbo.KitchMeals.MealId INNER JOIN dbo.KitchCat AS KitchCat_1 ON dbo.KitchMeals.CatId = KitchCat_1.Id LEFT OUTER JOIN  dbo.KitchCat ON KitchCat_1.Parent = dbo.KitchCat.Id WHERE        (dbo.KitchPOSH.Dt BETWEEN '" + D1.ToString("yyyy-MM-dd 00:00:01.000") + "' AND '" + D2.ToString("yyyy-MM-dd 23:59:59.000") + "') and dbo.BranchsTable.ID='" + id + "' GROUP BY dbo.KitchCat.id,dbo.KitchCat.Name order by dbo.KitchCat.id";
            ds = DAL.SelectDataTEXT(sql);
            return ds;
        }

        /// <summary>
        /// Same line totals as Cat_g but split per sub-category. Each row carries the parent name
        /// as AraName, the sub-category Name and its Parent id, ordered by Parent. QTE here is
        /// summed without rounding.
        /// </summary>
        public DataTable Cat_g1(int id, DateTime D1, DateTime D2)
        {
            DataAccessLayer DAL = new DataAccessLayer();
            DataTable ds = new DataTable();
            ds.Clear();
            string sql = @"SELECT         SUM(CONVERT(numeric(10, 2), ROUND(dbo.KitchPOSB.Qty * dbo.KitchPOSB.Amt, 2), 128)) AS Gross, SUM(dbo.KitchPOSB.Qty * dbo.KitchMeals.CategQty) AS QTE, dbo.KitchCat.Name AS AraName,  KitchCat_1.Name, KitchCat_1.Parent FROM            dbo.KitchPOSH INNER JOIN dbo.BranchsTable ON dbo.KitchPOSH.BranchId = dbo.BranchsTable.ID INNER JOIN  dbo.KitchPOSB ON dbo.KitchPOSH.SysSeq = dbo.KitchPOSB.SysSeq INNER JOIN  dbo.KitchMeals ON dbo.KitchPOSB.Item = dbo.KitchMeals.MealId INNER JOIN dbo.KitchCat AS KitchCat_1 ON dbo.KitchMeals.CatId = KitchCat_1.Id LEFT OUTER JOIN  dbo.KitchCat ON KitchCat_1.Parent = dbo.KitchCat.Id WHERE        (dbo.KitchPOSH.Dt BETWEEN '" + D1.ToString("yyyy-MM-dd 00:00:01.000") + "' AND '" + D2.ToString("yyyy-MM-dd 23:59:59.000") + "') and dbo.BranchsTable.ID='" + id + "' GROUP BY dbo.KitchCat.Name, KitchCat_1.Name, KitchCat_1.Parent ORDER BY KitchCat_1.Parent";

            ds = DAL.SelectDataTEXT(sql);
            return ds;
        }

        /// <summary>
        /// Renames one branch in BranchsTable, opening the DAL connection before the statement is
        /// sent.
        /// </summary>
        public void update(String name, int ID)
        {
            DataAccessLayer DAL = new DataAccessLayer();
            DAL.Open();

            // Single quotes in the name are doubled so that an apostrophe stays inside the SQL
            // literal, and a null name is written as an empty string. ID is compared as a quoted
            // value.
            DAL.CMD_SQL("update BranchsTable set Name='" + (name ?? "").Replace("'", "''") + "' where  ID ='" + ID + "'");

        }




    }
}
