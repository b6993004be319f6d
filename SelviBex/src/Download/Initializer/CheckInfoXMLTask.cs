/*
 * Fetches the data file from the configured base path only when the server copy is newer, using an
 * HTTP conditional GET keyed on the local file's last write time. JobContent reports progress
 * through InitManager. It skips the check when no network is available and passes any failure to
 * InitManager.SetException instead of throwing. ConditionalGet streams a 200 text/xml body into a
 * temporary file, then replaces ./info.xml and stamps it with the server's Last-Modified time.
 * resultObj records "NotModified" or "Modified" as the outcome.
 */
using System;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using SelviBex.Services.Properties;

namespace SelviBex.Download.Initializer
{
	public class CheckInfoXMLTask : AbstractInitTask
	{
		private HttpWebRequest request;

		private HttpWebResponse response;

		private FileStream fsStream;

		/// <summary>
		/// Sent as If-Modified-Since when no local file exists; being far in the past, any server
		/// copy counts as newer.
		/// </summary>
		private static DateTime MinValue = new DateTime(1970, 1, 1);

		protected override void JobContent()
		{
			try {
				InitManager.SetMessage(GlobalResources.Checking + DataFileName + GlobalResources.LastModifiedDate);
				if (!NetworkInterface.GetIsNetworkAvailable()) {
					// Without a network the task ends quietly and resultObj stays unset.
					return;
				}
				ConditionalGet(LastModifiedDate());
			} catch (Exception ex) {
				InitManager.SetException(ex);
			} finally {
				// Closing here also covers a response or file stream left open when an exception
				// escapes ConditionalGet.
				if (response != null) {
					response.Close();
				}
				if (fsStream != null) {
					fsStream.Close();
				}
			}
		}

		private DateTime LastModifiedDate()
		{
			FileInfo fileInfo = new FileInfo(DataFileName);
			DateTime result;
			if (!fileInfo.Exists) {
				InitManager.SetMessage(GlobalResources.FileNotFound + " " + DataFileName);
				result = MinValue;
			} else {
				result = fileInfo.LastWriteTime;
			}
			return result;
		}

		private void ConditionalGet(DateTime LocalDate)
		{
			request = (HttpWebRequest)WebRequest.Create(GlobalSettings.Default.PathBase + DataFileName);
			request.IfModifiedSince = LocalDate;
			request.Method = "GET";
			try {
				response = (HttpWebResponse)request.GetResponse();
			} catch (WebException ex) {
				if (ex.Response != null) {
					response = (HttpWebResponse)ex.Response;
				} else {
					throw;
				}
			}
			if (response.StatusCode == HttpStatusCode.NotModified) {
				response.Close();
				resultObj = "NotModified";
			} else {
				// Only a 200 answer carries the file. A length of -1 means no Content-Length was
				// sent, and the loop below needs the size to end and to report progress.
				if (response.StatusCode != HttpStatusCode.OK || response.ContentLength == -1) {
					string exceptionMessage = GlobalResources.ERROR_GetInfoXML + response.StatusDescription + "(" + response.StatusCode + ")";
					throw new ApplicationException(exceptionMessage);
				}
				// Any other content type is ignored without an error, and resultObj stays unset;
				// a parameter such as "; charset=utf-8" does not change the type.
				if (response.ContentType.Split(';')[0].Trim() == "text/xml") {
					InitManager.SetMessage(GlobalResources.BeginDownload + DataFileName);
					DateTime lastModified = response.LastModified;
					Stream responseStream = response.GetResponseStream();
					try {
						fsStream = new FileStream("./info.xml.temp", FileMode.Create, FileAccess.Write, FileShare.None);
						long length = response.ContentLength;
						byte[] buffer = new byte[1024];
						// The file is presized to ContentLength, and the loop ends once the write
						// position reaches that length.
						fsStream.SetLength(response.ContentLength);
						int count = 0;
						while (fsStream.Position < length) {
							count = responseStream.Read(buffer, 0, 1024);
							// A zero read means the stream ended before the announced length, so
							// the partial download is abandoned.
							if (count == 0) {
								throw new EndOfStreamException();
							}
							fsStream.Write(buffer, 0, count);
							// For example, 51200 of 102400 bytes gives 5120000 / 102400 = 50;
							// multiplying before dividing keeps the integer result from dropping
							// to zero.
							int percent = (int)(fsStream.Position * 100 / length);
							InitManager.SetMessage(GlobalResources.Downloading + percent.ToString() + "%");
						}
						fsStream.Close();
					} catch {
						if (fsStream != null) {
							fsStream.Close();
						}
						throw;
					} finally {
						responseStream.Close();
					}
					// Writing to the temp file first leaves the existing info.xml untouched if the
					// download fails; File.Delete does nothing when the file is absent.
					File.Delete("./info.xml");
					File.Move("./info.xml.temp", "./info.xml");
					File.SetLastWriteTime("./info.xml", lastModified);
					resultObj = "Modified";
				}
			}
		}
	}
}
