/*
 * Parses the host's split command string: ReadProgramInfo copies two of its parts into private
 * fields, which the read-only FullPrgName and DataGen properties then expose. Run it before
 * reading them, because until then both return empty strings.
 */
namespace Optimizer
{
	/// <summary>
	/// Holds the program name and data generation mode sent to the optimizer.
	/// </summary>
	public class ProgramInfo
	{
		private string _fullPrgName = string.Empty; //Copy30M or Copy50M
		private string _dataGen = string.Empty;
	
		public ProgramInfo()
		{
			

		}

		#region PROPERTIES

		/// <summary>
		/// We must tell optimzier we use program Copy30M or Copy50M
		/// </summary>
		internal string FullPrgName
		{
			get { return this._fullPrgName; }
		}

		/// <summary>
		/// We must tell optimzier data generation is no, lj1 or list
		/// </summary>
		internal string DataGen
		{
			get { return this._dataGen; }
		}

		#endregion //PROPERTIES

		#region METHODS

		/// <summary>
		/// Read the program name and data generation mode from the string sent by GPL
		/// </summary>
		/// <param name="ArrCommand">Parts of the command string sent by GPL</param>
		/// <param name="MsgError">Error message when the command string is invalid</param>
		/// <returns>true when both values were read</returns>
		internal bool ReadProgramInfo(string[] ArrCommand, ref string  MsgError)
		{

			MsgError = string.Empty;

			try
			{
				// Element 0 is skipped. For parts {"a","Copy30M","lj1"} the name becomes Copy30M
				// and the mode lj1. With only two parts, the name is already overwritten before
				// the next line throws.
				this._fullPrgName = ArrCommand[ 1 ];
				this._dataGen = ArrCommand[ 2 ];
			}
			catch
			{
				// A null or too-short array ends up here, and the caller only sees false plus this
				// text.
				MsgError = "Syntax error in GPL send string to Optimizer!";
				return false;
			}

			return true;

		}

		#endregion //METHODS

	}
}
