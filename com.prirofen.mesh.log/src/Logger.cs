using System;
using System.Collections;
using System.Text;
using System.IO;

namespace com.prirofen.mesh.log
{
	/// <summary>
	/// A basic log file formatter that allows user to define a log
	/// message to an output path and a log queue
	/// that is to be pushed to disk in one shot.
	/// </summary>
	public class Logger
	{
		private string logFilePath;
		private Queue msgQueue;

		/// <summary>
		/// Class constructor that sets path to log file and initializes
		/// a queue that holds log messages till they are pushed to file by
		/// a WriteQueue command.
		/// </summary>
		/// <param name="logFilePath">Path to log file.</param>
		public Logger(string logFilePath)
		{
			this.logFilePath = logFilePath;
			this.msgQueue = new Queue();
		}

		/// <summary>
		/// Clears the log file by deleting it.
		/// </summary>
		public void Clear() 
		{
			FileInfo logFile = new FileInfo(this.logFilePath);
			if (logFile.Exists)
			{
				// Deleting only when present keeps Clear harmless on a missing file.
				logFile.Delete();
			}
		}

		/// <summary>
		/// Get the contents of our log file.
		/// </summary>
		/// <returns>Contents of log file.</returns>
		public string GetLogContents()
		{
			// A missing file yields an empty string rather than an error, matching the silent read
			// failure below.
			if (!File.Exists(this.logFilePath)) {
				return "";
			}
			string contents = "";
			StreamReader reader = null;
			try {
				reader = new StreamReader(logFilePath);
				contents = reader.ReadToEnd();
			} catch {
				//Ignore exceptions
			}
			finally 
			{
				if (reader != null) 
				{
					reader.Close();
				}
			}
			return contents;
		}

		/// <summary>
		/// Add a message to our queue.
		/// </summary>
		/// <param name="message">The message to be added.</param>
		public void AddMessage(string message) 
		{
			// Null messages are dropped so the written block never holds an empty entry for them.
			if (message==null) 
			{
				return;
			}
			this.msgQueue.Enqueue(message);
		}

		/// <summary>
		/// Writes the queue to file.
		/// This method prefixes the block of queue messages with a date time
		/// stamp and seperates the block of queue messages with a
		/// line of dashes.
		/// </summary>
		public void WriteQueue()
		{
			StringBuilder sb = new StringBuilder();
			// The stamp uses DateTime.Now with the current culture's format, and the first queued
			// message follows on the same line; with an empty queue the block is just the stamp
			// and the dash line.
			sb.Append(DateTime.Now + " : ");
			// Draining the queue here means a failed write loses these messages; they are not
			// re-queued.
			while (this.msgQueue.Count > 0)
			{
				sb.Append(this.msgQueue.Dequeue());
				sb.Append("\r\n");
			}
			sb.Append("------------------------------------------------\r\n");
			Write(sb.ToString());
		}
		
		private void Write(string msg) 
		{
			StreamWriter writer = null;
			try 
			{
				// Passing true appends, so each WriteQueue call adds a new block after earlier
				// ones; the file is created if missing.
				writer = new StreamWriter(this.logFilePath, true);
				writer.AutoFlush = true;
				writer.Write(msg);
			}
			catch 
			{
				//Ignore exceptions
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
				}
			}
		}
	}
}
