using System;
using System.Data;

namespace ClassComponents
{
	/// <summary>
	/// The CrawlerAPI extracts data from the crawler taxonomy and rules, to be formatted for 
	/// webpage display.
	/// </summary>
	public class CrawlerAPI
	{
		public CrawlerAPI()
		{}

		/// <summary>
		/// Gets the class service percentages from the crawler taxonomy.
		/// </summary>
		/// <returns>a 2 column representation of class number and the percentages associated with it</returns>
		public double[,] GetPercentages()
		{
			double[,]		results;
			DataSet 		ds			= new DataSet();
			CDataService	dataService	= new CDataService();
			string			query		= "SELECT ClassID, avg(WeightNormalized) FROM crawler_weighting GROUP BY ClassID";

			try
			{
				ds		= dataService.SelectSqlData(query, "crawler_weighting", true);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.ToString());
			}

			// If the query threw, ds is still the empty DataSet, so Tables[0] throws here; the
			// exception is only logged above, not absorbed.
			results = new Double[ds.Tables[0].Rows.Count, 2];

			// Column 0 is ClassID and column 1 the mean normalized weight, one row per class in
			// the order the query returns them.
			for (int i = 0; i < results.GetLength(0); i++)
			{
				results[i, 0] = Convert.ToDouble(ds.Tables[0].Rows[i].ItemArray.GetValue(0));
			}

			for (int i = 0; i < results.GetLength(0); i++)
			{
				results[i, 1] = Convert.ToDouble(ds.Tables[0].Rows[i].ItemArray.GetValue(1));
			}
			
			return results;
		}

		/// <summary>
		/// Gets the most prevalent class by mean to standard deviation ratio.
		/// </summary>
		public int GetMostPrevalentClass()
		{
			DataSet 		ds			= new DataSet();
			CDataService	dataService	= new CDataService();
			// Ratio is mean over standard deviation of positive weights per class, highest first.
			// Example: mean 0.6 and deviation 0.2 give 3.
			string			query		= "SELECT " +
				"\tClassID, " +
				"(" +
				"\tavg(WeightNormalized) " +
				"\t)" +
				"\t/ " +
				"\t(" +
				"\tstddev(WeightNormalized) " +
				"\t)" +
				"\t as AvgToSDRatio " +
				" FROM crawler_weighting " +
				"WHERE WeightNormalized > 0 " + 
				"GROUP BY ClassID order by AvgToSDRatio desc";

			try
			{
				ds = dataService.SelectSqlData(query, "crawler_weighting", true);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.ToString());
			}

			int classID = 0;
			
			try
			{
				// Only the top row is read; any failure, including no rows at all, makes the
				// method return 0.
				classID = Convert.ToInt32(ds.Tables[0].Rows[0].ItemArray.GetValue(0));
			}
			catch(Exception)
			{
				return 0;
			}

			return classID;
		}

		/// <summary>
		/// Gets the count of all services the crawler has processed
		/// </summary>
		public int GetFrequency()
		{
			DataSet 		ds			= new DataSet();
			CDataService	dataService	= new CDataService();
			string			query		= "SELECT count(ServiceID) FROM crawler_services";

			try
			{
				ds = dataService.SelectSqlData(query, "crawler_rules", true);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.ToString());
			}

			// count always returns one row, but a failed query leaves no table and this line
			// throws.
			return Convert.ToInt32(ds.Tables[0].Rows[0].ItemArray.GetValue(0));
		}

		/// <summary>
		/// Gets all the available service classes from the crawler taxonomy.
		/// </summary>
		public System.Collections.SortedList GetServiceClasses()
		{
			System.Collections.SortedList	results		= new System.Collections.SortedList();
			DataSet 						ds			= new DataSet();
			CDataService					dataService	= new CDataService();
			string							query		= "SELECT ClassID, Class FROM crawler_taxonomy ORDER BY ClassID";
			
			try
			{
				ds = dataService.SelectSqlData(query, "crawler_taxonomy", true);
			}
			catch (Exception e)
			{
				Console.WriteLine(e.ToString());
			}

			// SortedList.Add throws on a duplicate ClassID, so each ClassID must appear once in
			// crawler_taxonomy.
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				results.Add(Convert.ToInt32(ds.Tables[0].Rows[i].ItemArray.GetValue(0)), 
					Convert.ToString(ds.Tables[0].Rows[i].ItemArray.GetValue(1)));
			}

			return results;
		}
	}
}
