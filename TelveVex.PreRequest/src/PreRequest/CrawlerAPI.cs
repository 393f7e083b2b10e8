/*
 * Reads crawler statistics about classes and services from the database. Each public method
 * creates its own CDataService and DataSet, runs one fixed SELECT through SelectSqlData and turns
 * the first table's rows into an array, an int or a SortedList. A query exception is written to
 * the console rather than rethrown.
 */
using System;
using System.Collections;
using System.Data;

namespace PreRequest
{
	/// <summary>
	/// Summary description for CrawlerAPI.
	/// </summary>
	public class CrawlerAPI
	{
		public CrawlerAPI()
		{
		}

		/// <summary>
		/// Method queries classIDs and weightnormalizedas(s) from the database and returns them in a two dimensional array.
		/// </summary>
		public double[,] GetPercentages()
		{
			double[,] ret;
			DataSet ds = new DataSet();
			DataService_.CDataService oCDataService = new DataService_.CDataService();

			string strQuery = "SELECT ClassID, avg(WeightNormalized) FROM crawler_weighting GROUP BY ClassID";
			try
			{
				ds = oCDataService.SelectSqlData(strQuery,"crawler_weighting",true);
			}
			catch(Exception e)
			{
				System.Console.WriteLine(e.ToString());
			}	
			// One row per ClassID: column 0 holds the ClassID and column 1 its average
			// WeightNormalized, e.g. rows (3, 0.25) and (5, 0.5) give ret[0,0]=3, ret[0,1]=0.25,
			// ret[1,0]=5, ret[1,1]=0.5.
			ret = new double[ds.Tables[0].Rows.Count, 2];
		
			for(int i = 0; i < ret.GetLength(0); i++)
			{
				ret[i,0] = Convert.ToDouble(ds.Tables[0].Rows[i].ItemArray.GetValue(0));
			}
			for(int i = 0; i < ret.GetLength(0); i++)
			{
                ret[i, 1] = Convert.ToDouble(ds.Tables[0].Rows[i].ItemArray.GetValue(1));
			}
			return ret;
		}

		/// <summary>
		/// Get the most prevalent Class.
		/// </summary>		
		public int GetMostPrevalentClass()
		{
			DataSet ds = new DataSet();
			DataService_.CDataService oCDataService = new DataService_.CDataService();

			// Ranks classes by mean over standard deviation of their positive weights, highest
			// first, so steadier weights win: class A with mean 3 and deviation 1 (ratio 3) beats
			// class B with mean 5 and deviation 5 (ratio 1).
			string strQuery = "SELECT \tClassID, (" +
				"\tavg(WeightNormalized) " +
				"\t)" +
				"\t/ " +
				"\t(" +
				"\tstddev(WeightNormalized) " +
				"\t)" +
				"\t as AvgToSDRatio "+ 
				" FROM crawler_weighting WHERE WeightNormalized > 0 GROUP BY ClassID order by AvgToSDRatio desc";
			try
			{
                ds = oCDataService.SelectSqlData(strQuery, "crawler_weighting", true);
			}
			catch(Exception e)
			{
                System.Console.WriteLine(e.ToString());
			}
			int ret = 0;
			// Takes the ClassID of the top-ranked row; when there is no row or the value can't be
			// read, 0 is returned.
			try
			{
                ret = Convert.ToInt32(ds.Tables[0].Rows[0].ItemArray.GetValue(0));
			}
			catch(Exception)
			{
				return 0;
			}

			return ret;
		}
		
		public int GetFrequency()
		{
			DataSet ds = new DataSet();
			DataService_.CDataService oCDataService = new DataService_.CDataService();

			string strQuery = "SELECT count(ServiceID) FROM crawler_services";
			try
			{
				ds = oCDataService.SelectSqlData(strQuery, "crawler_rules",true);
			}
			catch(Exception e)
			{
				System.Console.WriteLine(e.ToString());
			}		
			// The count covers the non-null ServiceID values in crawler_services.
			return Convert.ToInt32(ds.Tables[0].Rows[0].ItemArray.GetValue(0));
		}

		public SortedList GetServiceClasses()
		{
			SortedList ret = new SortedList();
			DataSet ds = new DataSet();
			DataService_.CDataService oCDataService = new DataService_.CDataService();

			string strQuery = "SELECT ClassID, Class";
			strQuery = strQuery + " FROM crawler_taxonomy";
			strQuery = strQuery + " ORDER BY ClassID";
			try
			{
				ds = oCDataService.SelectSqlData(strQuery, "crawler_taxonomy",true);
			}
			catch(Exception e)
			{
				System.Console.WriteLine(e.ToString());
			}		
			// Maps each ClassID to its Class name; SortedList.Add throws ArgumentException if the
			// same ClassID comes back twice.
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
                ret.Add(Convert.ToInt32(ds.Tables[0].Rows[i].ItemArray.GetValue(0)),Convert.ToString(ds.Tables[0].Rows[i].ItemArray.GetValue(1)));
			}	
			
			return ret;
		}
		
	}
}
