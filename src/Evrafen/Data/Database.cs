using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

namespace Evrafen.Data
{
	/// <summary>
	/// Log of readings and detections, kept in a SQLite file in the user's local application-data
	/// folder. Every row carries the time it was written. InsertMain runs on the receive thread
	/// and InsertDetect on the UI thread, so each use of the connection holds the lock.
	/// </summary>
	public class Database
	{
		private SqliteConnection Connection = null;
		private object Sync = new object();

		/// <summary>
		/// The first Open creates the file and its two tables.
		/// </summary>
		public void Open()
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WolfHoundPro");
			Directory.CreateDirectory(folder);

			SqliteConnectionStringBuilder cs = new SqliteConnectionStringBuilder();
			cs.DataSource = Path.Combine(folder, "WolfHoundPro.db");

			lock (Sync)
			{
				Connection = new SqliteConnection(cs.ToString());
				Connection.Open();

				using (SqliteCommand cmd = Connection.CreateCommand())
				{
					cmd.CommandText = "CREATE TABLE IF NOT EXISTS Main (Time TEXT, Frequency INTEGER, Reading INTEGER, AlertThreshold INTEGER, DropThreshold INTEGER);" +
						"CREATE TABLE IF NOT EXISTS Detect (Time TEXT, Frequency INTEGER, Type INTEGER, AlertThreshold INTEGER, DropThreshold INTEGER)";
					cmd.ExecuteNonQuery();
				}
			}
		}

		public void Close()
		{
			lock (Sync)
			{
				Connection.Close();
			}
		}

		/// <summary>
		/// One reading, in tenths from 0 to 1000.
		/// </summary>
		public void InsertMain(int frequency, int reading, int alert, int drop)
		{
			Insert("INSERT INTO Main VALUES ($time, $frequency, $value, $alert, $drop)", frequency, reading, alert, drop);
		}

		/// <summary>
		/// One detection: type 1 is a call, 2 a text and 3 a registration.
		/// </summary>
		public void InsertDetect(int frequency, int type, int alert, int drop)
		{
			Insert("INSERT INTO Detect VALUES ($time, $frequency, $value, $alert, $drop)", frequency, type, alert, drop);
		}

		/// <summary>
		/// The time and type of each detection from start up to, but not including, end, oldest
		/// first.
		/// </summary>
		public List<KeyValuePair<DateTime, int>> GetDetects(DateTime start, DateTime end)
		{
			List<KeyValuePair<DateTime, int>> detects = new List<KeyValuePair<DateTime, int>>();

			lock (Sync)
			{
				using (SqliteCommand cmd = Connection.CreateCommand())
				{
					cmd.CommandText = "SELECT Time, Type FROM Detect WHERE Time >= $start AND Time < $end ORDER BY Time";
					cmd.Parameters.AddWithValue("$start", start);
					cmd.Parameters.AddWithValue("$end", end);

					using (SqliteDataReader reader = cmd.ExecuteReader())
					{
						while (reader.Read())
							detects.Add(new KeyValuePair<DateTime, int>(reader.GetDateTime(0), reader.GetInt32(1)));
					}
				}
			}
			return detects;
		}

		private void Insert(string sql, int frequency, int value, int alert, int drop)
		{
			lock (Sync)
			{
				using (SqliteCommand cmd = Connection.CreateCommand())
				{
					cmd.CommandText = sql;
					cmd.Parameters.AddWithValue("$time", DateTime.Now);
					cmd.Parameters.AddWithValue("$frequency", frequency);
					cmd.Parameters.AddWithValue("$value", value);
					cmd.Parameters.AddWithValue("$alert", alert);
					cmd.Parameters.AddWithValue("$drop", drop);
					cmd.ExecuteNonQuery();
				}
			}
		}
	}
}
