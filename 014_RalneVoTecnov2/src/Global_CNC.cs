using System.Windows.Forms;
using RalneVo.ClassLibraries;

namespace RalneVo.Tecno.v2
{
	/// <summary>
	/// Summary description for Const_CNC.
	/// </summary>
	public class Const
	{
		//Nota : não usar nomes soltos, isto não é permitido :( sugiro o  uso de Globals para variáveis de uso frequente.
		//
		public const int  MM			 = 0;

		public const int  INCH			 = 1;

		// Máximo número de máquinas que o Tecno suporta (devido aos buffers no OpenGL).
		public const int  MAX_MACHINES   = 32;

		// Máximo número de grupos
		public const int  MAX_GROUPS     = 4;

		// Máximo de campos pos grupo
		public const int  MAX_FIELDS     = 4;

		public const int  MAX_TOOLS      = 2000;

		// Tamanho máximo dos Comentários da ferramentas
		public const int  TOOL_COMMENT_LENGTH = 30;

        public const int MAX_ELECTROSPINDLE = 50;

		public const int MAX_CHTOOL		= 20;
		public const int MAX_DRILLS     = 160;

		public const int  MIN_IDTOOL = 1000;
		public const int  MAX_IDTOOL = 9999;
		public const int  MIN_IDTOOLNUM = 10000; // adicionado ID 5 digitos
		public const int  MAX_IDTOOLNUM = 999999;// adicionado ID 5 digitos

		public const int MAX_OUTFITS = 50;

		// Tamanho máximo dos Comentários de um Outfit
		public const int  OUTFIT_COMMENT_LENGTH = 50;

		public const string MEAN_L = "Length"; 
		public const string MEAN_S = "Speed";
		public const double NO_CONV = 1;
		public const double CONV_MM_TO_INCH = 25.4;
		public const int DEC_FOR_ROUND_LEN = 5; //precisão do format para arredondar as dimensões da ferramenta
		public const int DEC_FOR_ROUND_VEL = 2; //precisão do format para arredondar as velocidades

		public Const()
		{	
		}

	}

	public static class Globals
	{
		public static double ConvVal = 1;
	}
}
