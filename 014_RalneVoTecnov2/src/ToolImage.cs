using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using RalneVo.ClassLibraries;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace RalneVo.Tecno.v2
{
	/// <summary>
	/// Descrição resumida de ToolImage.
	/// </summary>
	public class ToolImage
	{

		internal const int IMAGE_keyLenght		 = 32;
		internal const int IMAGE_keyLenght_Binary = 8;
		private const int  IMAGE_width			 = 32;
		private const int  IMAGE_height			 = 32;
		private const int  IMAGE_bitsPerPixel	 = 4;
		private const int  INVALID_ID			 = 0;
		private const System.Drawing.Imaging.PixelFormat IMAGE_format = System.Drawing.Imaging.PixelFormat.Format32bppArgb;


		private string	m_key;
		private int		m_work;
		private int		m_subWork;
		private int		m_side;
		private System.Drawing.Bitmap	m_icon;
		private System.Drawing.Graphics m_graphics;


		/// <summary>
		/// Construtor por omissão
		/// </summary>
		public ToolImage()
		{
			m_icon		= new Bitmap(IMAGE_width, IMAGE_height, IMAGE_format);
			m_graphics	= System.Drawing.Graphics.FromImage(m_icon);
			m_graphics.FillRectangle(new SolidBrush(Color.Magenta), 0, 0, IMAGE_width, IMAGE_height);
		}


		/// <summary>
		/// Construtor de um ToolImage não vazio
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="key"></param>
		public ToolImage(string fileName, string key)
		{
			key = key.Trim();
			if(OkKey(key) && OkBitmap(fileName))
			{
				m_key		= key;
				m_icon		= new Bitmap(fileName);
				m_graphics	= System.Drawing.Graphics.FromImage(m_icon);
			}
			else
				throw new System.ArgumentException();
		}

		/// <summary>
		/// Lê ou define um icon para esta Ferramenta.
		/// </summary>
		public System.Drawing.Bitmap Icon
		{
			get
			{ 
				Bitmap b = (Bitmap) m_icon.Clone();
				b.MakeTransparent(Color.Magenta);
				return b;
			}
			set
			{
				m_graphics.DrawImage(value, 0, 0);
				m_graphics.Dispose();
				m_icon.Dispose();
				m_icon = value;
				m_graphics = System.Drawing.Graphics.FromImage(m_icon);
				this.IconToPixelBuffer();
			}
		}


		/// <summary>
		/// Lê ou define a chave SSA para esse ToolImage
		/// </summary>
		public string Key
		{
			get
			{ return m_key;}
			set
			{
				if(OkKey(value.Trim()))
					m_key = value.Trim();
				else
					throw new System.ArgumentException("Image Key can't be empty", "Key");
			}
		}


		/// <summary>
		/// Lê ou define o código do processo principal para esse ToolImage
		/// </summary>
		public int CodWork
		{
			get
			{return m_work;}
			set
			{m_work = value;}
		}


		/// <summary>
		/// Lê ou define o código do sub-processo do processo principal
		/// </summary>
		public int CodSubWork
		{
			get
			{return m_subWork;}
			set
			{m_subWork = value;}
		}

		/// <summary>
		/// Lê ou define o código da face a ser maxinada da máquina
		/// </summary>
		public int CodSide
		{
			get
			{return m_side;}
			set
			{m_side = value;}
		}


		/// <summary>
		/// Copia o buffer de pixels para uma imagem
		/// </summary>
		/// <param name="img"></param>
		/// <param name="pixelBuffer"></param>
		private void PixelBufferToIcon(byte[] pixelBuffer)
		{
			this.PixelBufferToIcon(m_icon, pixelBuffer);
		}

		/// <summary>
		/// Converte um array de bytes num objeto do tipo Bitmap
		/// </summary>
		/// <param name="pixelBuffer">Buffer de píxeis</param>
		private void PixelBufferToImage(byte[] pixelBuffer)
		{
			Image img = PixelBufferToGetImage(pixelBuffer);
			Bitmap bmp = new Bitmap(img);
			img.Dispose();
			m_graphics.Dispose();
			m_icon.Dispose();
			m_icon = bmp;
			m_graphics = System.Drawing.Graphics.FromImage(m_icon);
		}

		/// <summary>
		/// Converte um array de bytes num objeto do tipo image
		/// </summary>
		/// <param name="pixelBuffer">Buffer de píxeis</param>
		/// <returns></returns>
		private Image PixelBufferToGetImage(byte[] pixelBuffer)
		{
			MemoryStream ms = new MemoryStream(pixelBuffer);
			Image img = System.Drawing.Image.FromStream(ms);
			return img;
		}

		/// <summary>
		/// Copia o buffer de pixels para uma imagem
		/// </summary>
		/// <param name="img"></param>
		/// <param name="pixelBuffer"></param>
		private void PixelBufferToIcon(Bitmap icon, byte[] pixelBuffer)
		{
			BitmapData bmpData = icon.LockBits(new Rectangle(0, 0, IMAGE_width, IMAGE_height), 
				ImageLockMode.WriteOnly, IMAGE_format);
			Marshal.Copy(pixelBuffer, 0, bmpData.Scan0, GetPixelsSize());
			icon.UnlockBits(bmpData);
		}

		/// <summary>
		/// Converte um objeto do tipo Bitmap num array de Bytes
		/// </summary>
		/// <returns></returns>
		private byte[] ImageToPixelBuffer()
		{
			return this.ImageToPixelBuffer(m_icon);
		}

		/// <summary>
		/// Converte um objeto do tipo Bitmap num array de Bytes
		/// </summary>
		/// <param name="m_icon"></param>
		/// <returns></returns>
		private byte[] ImageToPixelBuffer(System.Drawing.Bitmap m_icon)
		{
			Image img = (Image)m_icon;
			MemoryStream ms = new MemoryStream();
			img.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
			return ms.ToArray();
		}

		/// <summary>
		/// Copia a imagem contida no controlo m_icon para o array de bytes pixelBuffer
		/// </summary>
		private byte[] IconToPixelBuffer()
		{
			byte[] pixelBuffer = new byte[GetPixelsSize(m_icon)];
			this.IconToPixelBuffer(m_icon, pixelBuffer);
			return pixelBuffer;
		}

		/// <summary>
		/// Copia a imagem contida no controlo icon para o array de bytes pixelBuffer
		/// </summary>
		/// <param name="icon"></param>
		/// <param name="pixelBuffer"></param>
		private void IconToPixelBuffer(Bitmap icon, byte[] pixelBuffer)
		{
			BitmapData bmpData = icon.LockBits(new Rectangle(0, 0, IMAGE_width, IMAGE_height), 
				ImageLockMode.ReadOnly, IMAGE_format);
			Marshal.Copy(bmpData.Scan0, pixelBuffer, 0, GetPixelsSize());
			icon.UnlockBits(bmpData);
		}

		/// <summary>
		/// Verifica se a chave é valida 
		/// </summary>
		/// <param name="key"></param>
		/// <returns></returns>
		public static bool OkKey(string key)
		{
            bool res = key.Length <= IMAGE_keyLenght && key.IndexOf(' ', 0) == -1 && key.Trim() != "";
			if (!res)
				System.Console.WriteLine();
			return res;
		}

		/// <summary>
		/// Verifica se o ficheiro é um bitmap válido e contém a imagem da ferramenta
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static bool OkBitmap(string fileName)
		{
			Bitmap bmp = null;
			try
			{ bmp = new Bitmap(fileName); }
			catch (System.Exception e)
			{
				MessageBox.Show(e.ToString());
				return false;
			}


			bool ok = bmp != null && bmp.Width == IMAGE_width && bmp.Height == IMAGE_height;
			if(bmp != null)
				bmp.Dispose();

			return ok;
		}


		/// <summary>
		/// Calcula o tamanho, em bytes, que a representação da Imagem mais o texto da chave ocupa
		/// </summary>
		/// <returns></returns>
		public static int GetSize()
		{
			return GetPixelsSize() + IMAGE_keyLenght;
		}

		/// <summary>
		/// Calcula o tamanho, em bytes, que o buffer de píxeis ocupa
		/// </summary>
		/// <param name="img"></param>
		/// <returns></returns>
		public static int GetPixelsSize(Image img)
		{
			return img.Width * img.Height * IMAGE_bitsPerPixel;
		}

		public static int GetPixelsSize()

		{
			return IMAGE_width * IMAGE_height * IMAGE_bitsPerPixel;
		}

		/// <summary>
		/// Faz a leitura do ficheiro binário da base de dados
		/// </summary>
		/// <param name="br"></param>
		/// <returns></returns>
		public bool Read(BinaryReader br)
		{
			byte[] pixels = new byte[GetPixelsSize()];
			try
			{
				m_key = new string(br.ReadChars(IMAGE_keyLenght_Binary)).Trim();
				br.Read(pixels, 0, GetPixelsSize());
				PixelBufferToIcon(pixels);
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Faz a leitura XML do cabeçalho ("attributes") e do conteúdo da imagem.
		/// </summary>
		/// <param name="reader">XmlReader que aponta para o ToolImage que se pretende ler</param>
		/// <returns>Retorna true, caso a leitura seja efectuada sem problemas ou false, caso ocorra algum erro</returns>
		internal bool Read(XmlReader reader)
		{
			byte[] bufImg; 
			try
			{
				if(reader.HasAttributes)
				{
					while(reader.MoveToNextAttribute()) 
					{ 
						switch(reader.Name)
						{
							case "Name":
								m_key = reader.Value;
								break;
							case "codWork":
								m_work = int.Parse(reader.Value);
								break;
							case "codSide":
								m_side = int.Parse(reader.Value);
								break;
							case "codSubWork":
								m_subWork = int.Parse(reader.Value);
								break;
						}
					}
				}
				while(reader.Read() && !(reader.NodeType == XmlNodeType.EndElement && reader.Name == "ToolImage"))
				{
					if (reader.NodeType != XmlNodeType.EndElement)
					{
						while (reader.Read() && reader.NodeType == XmlNodeType.Text)
						{
							// Conversão de (texto em Base64) a (dados em array byte)
							bufImg = Convert.FromBase64String(reader.ReadString());
							this.PixelBufferToImage(bufImg);
							break;
						}
					}
				}
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.ToString());
				return false;
			}
			reader.MoveToElement();//Pois a próxima leitura terá que ser a partir de "root"
			return true;
		}

		/// <summary>
		/// Escreve um ToolImage em XML
		/// </summary>
		/// <param name="xmlWrite">Apontador XmlWriter para o ficheiro XML</param>
		/// <returns>Retorna true caso a escrita seja efectuada com sucesso, caso contrário retorna false.</returns>
		internal bool Write(XmlWriter xmlWrite)
		{
			byte[] bufImg;
			try
			{
				xmlWrite.WriteStartElement("ToolImage");
				xmlWrite.WriteAttributeString("Name", this.Key);
				xmlWrite.WriteAttributeString("codWork", this.CodWork.ToString());
				xmlWrite.WriteAttributeString("codSide", this.CodSide.ToString());
				xmlWrite.WriteAttributeString("codSubWork", this.CodSubWork.ToString());
				bufImg = this.ImageToPixelBuffer();
				xmlWrite.WriteStartElement("ImageData");
				xmlWrite.WriteBase64(bufImg, 0, bufImg.Length);
				xmlWrite.WriteEndElement();
				xmlWrite.WriteEndElement();
			}
			catch (System.Exception e)
			{
				MessageBox.Show(e.ToString());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Escreve a imagem num ficheiro bitmap
		/// </summary>
		/// <param name="fileName"></param>
		public void WriteImage(string fileName)
		{
			m_icon.Save(fileName, System.Drawing.Imaging.ImageFormat.Bmp);
		}

		/// <summary>
		/// Cria um ToolImage a partir dum ficheiro
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="key"></param>
		public void CreateFromFile(string fileName, string key)
		{

			key = key.Trim();

			if(OkKey(key) && OkBitmap(fileName))
			{
				m_key					= key;
				byte[] bytes			= null;
				System.Drawing.Bitmap bu		= new System.Drawing.Bitmap(fileName);
				
				bytes = new byte[GetPixelsSize(bu)];
				this.IconToPixelBuffer(bu, bytes);
				this.PixelBufferToIcon(m_icon, bytes);
				bu.Dispose();
				GC.Collect();

			}
			else
				throw new System.ArgumentException();
		}

		internal void Clone(ToolImage Source)
		{
			System.Drawing.Bitmap copy = (System.Drawing.Bitmap) Source.m_icon.Clone();
			m_graphics.Dispose();
			m_icon.Dispose();
			m_icon = copy;
			m_graphics = System.Drawing.Graphics.FromImage(m_icon);
			m_key = Source.m_key;
			this.m_side = Source.m_side;
			this.m_subWork = Source.m_subWork;
			this.m_work = Source.m_work;
		}
	}
}
