/*
 * Builds a SELECT statement from caller-filled lists of columns, tables, join conditions, AND
 * conditions and grouped OR conditions, plus an optional TOP count and ORDER BY, then runs it
 * against a SQL Server Compact database. Conditions are raw SQL fragments joined as text, with no
 * parameters. Each query opens and disposes its own connection, so an instance holds only the
 * query parts and the connection string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlServerCe;
using System.Data;

namespace measure.Database
{
    public class SQLParser
    {
        private List<string> columns = new List<string>();
        private List<string> tables = new List<string>();
        private List<string> joinConditions = new List<string>();
        private List<string> whereAndConditions = new List<string>();
        private List<List<string>> orLists = new List<List<string>>();
        private string connectionString;
        string orderby = "";
        private int topCount;

        public SQLParser(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Opens its own connection from the given string and returns the first column of the first
        /// row.
        /// </summary>
        public static object GetScalarResult(string commandText, string connectionString)
        {
            using (var c = new SqlCeConnection(connectionString))
            {
                c.Open();
                var com = new SqlCeCommand(commandText, c);
                return com.ExecuteScalar();
            }
        }

        public DataTable GetTable(string commandString)
        {
            using (var c = new SqlCeConnection(connectionString))
            {
                var t = new DataTable();
                c.Open();
                var a = new SqlCeDataAdapter(commandString, c);
                a.Fill(t);
                return t;
            }
        }

        public DataTable GetTable()
        {
            return GetTable(GetQueryString());
        }

        /// <summary>
        /// Any count other than one, zero included, goes through ParseInnerJoins, which throws for
        /// an empty table list.
        /// </summary>
        private bool IsSingleTable { get { return tables.Count == 1; } }
        private bool IsWhereNeeded { get { return this.WhereAndConditions.Count > 0 || orLists.Count > 0; } }
        private bool IsOrListAndNeeded { get { return this.WhereAndConditions.Count > 0 && orLists.Count > 0; } }

        /// <summary>
        /// Example: columns a,b, tables t1,t2, join t1.id=t2.id, AND condition x=1, one OR group
        /// y=1,y=2 and top 5 give "SELECT TOP(5) a,b FROM t1 INNER JOIN t2 ON t1.id=t2.id WHERE x=1
        /// AND (y=1 OR y=2)".
        /// </summary>
        public string GetQueryString()
        {
            var sb = new StringBuilder();
            sb.Append("SELECT ");
            // A top count of zero or less leaves TOP out.
            sb.Append(topCount > 0 ? "TOP(" + topCount + ") " : "");
            sb.Append(string.Join(",", Columns.ToArray()));
            sb.Append(" FROM ");
            sb.Append(IsSingleTable ? Tables[0] : ParseInnerJoins(Tables, JoinConditions));
            sb.Append(IsWhereNeeded ? " WHERE " : "");
            sb.Append(string.Join(" AND ", WhereAndConditions.ToArray()));
            sb.Append(IsOrListAndNeeded ? " AND " : "");
            sb.Append(orLists.Count > 0 ? ParseORLists() : "");
            sb.Append(orderby == "" ? "" : " ORDER BY " + orderby);
            return sb.ToString();
        }

        public List<string> Columns { get { return columns; } }
        public List<string> Tables { get { return tables; } }
        public List<string> JoinConditions { get { return joinConditions; } }
        public List<string> WhereAndConditions { get { return whereAndConditions; } }
        /// <summary>
        /// Write-only; an empty string leaves ORDER BY out.
        /// </summary>
        public string OrderBy { set { orderby = value; } }

        public void SetTopCount(int i)
        {
            this.topCount = i;
        }

        /// <summary>
        /// Groups must be started in order. An index equal to the current count opens a new group,
        /// a lower one adds to an existing group, and a higher one throws from the list indexer.
        /// </summary>
        public void AddToOrList(int listIndex, string condition)
        {
            if (listIndex == orLists.Count)
            {
                orLists.Add(new List<string>());
            }

            orLists[listIndex].Add(condition);
        }

        #region Parsing helper functions

        private string ParseInnerJoins(List<string> tables, List<string> joinConditions)
        {
            // Each table after the first needs exactly one condition; for example, three tables
            // and two conditions give "A INNER JOIN B ON c1 INNER JOIN C ON c2".
            if (tables.Count != joinConditions.Count + 1)
            {
                throw new ArgumentException("The number of join conditions must be one less than the number of tables: " + tables.Count);
            }

            var sb = new StringBuilder();

            for (int i = 0; i < joinConditions.Count; i++)
            {
                sb.Append(i == 0 ? tables[i] : "");
                sb.Append(" INNER JOIN " + tables[i + 1] + " ON " + joinConditions[i]);
                sb.Append(i == joinConditions.Count - 1 ? "" : " ");
            }

            return sb.ToString();
        }

        private string ParseORLists()
        {
            var t = new List<string>();

            for (int i = 0; i < orLists.Count; i++)
            {
                t.Add("(" + string.Join(" OR ", orLists[i].ToArray()) + ")");
            }

            // Groups are joined with a bare AND, for example "(a OR b)AND(c OR d)"; the
            // parentheses keep the tokens apart.
            return string.Join("AND", t.ToArray());
        }

        #endregion
    }
}
