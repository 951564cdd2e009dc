/*
 * Turns one SFF page in a byte array into a 1-bit bitmap. The constructor reads the page header
 * for resolution and line width, then walks the records up to the next page header, decoding each
 * coded line into a row of black bits, and finally packs the rows into a GDI+ bitmap. The caller
 * shares byte_pos by ref, and it ends on the next page-header byte, which a following SffPage
 * requires. header says whether that header starts another page. The Modified Huffman tables
 * become one lookup dictionary per color, built once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace IxmeZa.Fax.Faxviewer
{
  /// <summary>
  /// One page of a SFF file (CAPI 2.0 annex B): the page header and the page data records,
  /// each line Modified Huffman coded without EOL, bits LSB first.
  /// </summary>
  internal class SffPage
  {
    /// <summary>
    /// Record type byte: 254 starts a page, 255 is user data, 0 announces a line length in the next
    /// two bytes, 1 to 216 are the byte length of a coded line, and 217 to 253 stand for that many
    /// minus 216 white lines.
    /// </summary>
    private const byte rec_page_header = 254;
    private const byte rec_user_data = 255;
    private const byte rec_long_line = 0;
    private const byte rec_max_line = 216;
    private const byte vres_end_of_document = 255;

    //SffPageHeader.vertical_resolution BYTE 0 = 98 lpi, 1 = 196 lpi
    private byte vertical_resolution;
    //SffPageHeader.line_length WORD Pixel je Zeile
    private ushort line_length;

    /// <summary>
    /// One packed row of black bits per output row. At 98 lpi the same array sits there twice.
    /// </summary>
    private List<byte[]> lines = new List<byte[]>();
    private Bitmap _bmSeite;
    private bool _header;

    public SffPage(ref byte[] data, ref int byte_pos)
    {
      get_Page_Head(ref data, ref byte_pos);
      get_Page_Data(ref data, ref byte_pos);
      get_Bitmap();
    }

    public Bitmap bmSeite { get { return _bmSeite; } }
    /// <summary>
    /// True when the page ended at the header of a following page.
    /// </summary>
    public bool header { get { return _header; } }

    #region privat
    private void get_Page_Head(ref byte[] data, ref int byte_pos)
    {
      // An SffPage may only start on a page header, so a misplaced byte_pos fails here instead of
      // being decoded as page data.
      if (data[byte_pos] != rec_page_header)
      {
        throw new FormatException("Seitenkopf erwartet an Position " + byte_pos);
      }
      int head_len = data[byte_pos + 1];
      int pos = byte_pos + 2;
      // byte_pos skips the whole header body by its length byte. With length 0, resolution and
      // width stay 0, which gives empty rows and a bitmap 1 pixel wide.
      byte_pos = pos + head_len;
      if (head_len == 0)
      {
        return;
      }
      vertical_resolution = data[pos];
      // Little-endian word, e.g. bytes C0 06 give 0x06C0 = 1728 pixels.
      line_length = (ushort)(data[pos + 4] | (data[pos + 5] << 8));
    }

    private void get_Page_Data(ref byte[] data, ref int byte_pos)
    {
      // Rounded up to whole bytes: 1728 gives 216, and 1730 gives 217.
      int row_bytes = (line_length + 7) / 8;
      while (true)
      {
        // There is no end check. If the data runs out before a page header, the indexing throws
        // IndexOutOfRangeException.
        byte rec = data[byte_pos];
        if (rec == rec_page_header)
        {
          // the next page follows unless this header ends the document
          _header = data[byte_pos + 1] != 0 && data[byte_pos + 2] != vres_end_of_document;
          return;
        }
        if (rec == rec_user_data)
        {
          int user_len = data[byte_pos + 1];
          byte_pos += 2 + user_len;
          if (user_len == 0)
          {
            add_Line(new byte[row_bytes]); // illegal line
          }
        }
        else if (rec > rec_max_line)
        {
          // e.g. record 220 gives 220 - 216 = 4 white lines, which become 8 rows at 98 lpi.
          for (int n = 0; n < rec - rec_max_line; n++)
          {
            add_Line(new byte[row_bytes]); // white lines
          }
          byte_pos++;
        }
        else
        {
          int len = rec;
          byte_pos++;
          if (rec == rec_long_line)
          {
            // Record 0: the real length follows as a little-endian word, and the coded bytes start
            // after it.
            len = data[byte_pos] | (data[byte_pos + 1] << 8);
            byte_pos += 2;
          }
          add_Line(decode_MH_Line(data, byte_pos, len, row_bytes));
          byte_pos += len;
        }
      }
    }

    private void add_Line(byte[] row)
    {
      lines.Add(row);
      // 98 lpi: each line twice, so the page keeps its proportions
      if (vertical_resolution == 0)
      {
        lines.Add(row);
      }
    }

    /// <summary>
    /// Decodes one line into a row of black bits (1 = black, MSB = leftmost pixel).
    /// A code that fits no table ends the line; the rest stays white.
    /// </summary>
    private byte[] decode_MH_Line(byte[] data, int start, int len, int row_bytes)
    {
      byte[] row = new byte[row_bytes];
      int x = 0;
      bool black = false;
      int bit = 0;
      int code = 0;
      int code_len = 0;
      // The line stops when the pixels reach line_length or the record's bits run out, so padding
      // bits after the last code are ignored.
      while (x < line_length && bit < len * 8)
      {
        // Bits are taken LSB first from each byte but shifted into code from the right, so the
        // first bit read ends up as the leftmost digit of the table string.
        code = (code << 1) | ((data[start + bit / 8] >> (bit % 8)) & 1);
        code_len++;
        bit++;
        int run;
        // The length in the key keeps codes of equal value apart: white "0111" (run 2) is key
        // 0x40007, while "00111" (run 10) is 0x50007.
        if ((black ? black_codes : white_codes).TryGetValue((code_len << 16) | code, out run))
        {
          if (black)
          {
            // Clamped at line_length so an overlong run cannot set bits past the row; pixel 10,
            // for example, is byte 1, mask 0x20.
            for (int i = x; i < Math.Min(x + run, line_length); i++)
            {
              row[i / 8] |= (byte)(0x80 >> (i % 8));
            }
          }
          x += run;
          // Runs of 64 and up are makeup codes; a terminating code of the same color must follow,
          // so the color only flips on runs below 64.
          if (run < 64)
          {
            black = !black;
          }
          code = 0;
          code_len = 0;
        }
        else if (code_len > 13)
        {
          break;
        }
      }
      return row;
    }

    private void get_Bitmap()
    {
      _bmSeite = new Bitmap(Math.Max((int)line_length, 1), Math.Max(lines.Count, 1), PixelFormat.Format1bppIndexed);
      BitmapData bmd = _bmSeite.LockBits(new Rectangle(0, 0, _bmSeite.Width, _bmSeite.Height), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
      // Stride is a multiple of 4 and can exceed the row bytes: a 1000-pixel line has 125 bytes,
      // stride 128.
      byte[] white = new byte[bmd.Stride * _bmSeite.Height];
      for (int y = 0; y < lines.Count; y++)
      {
        // palette index 1 is white
        for (int i = 0; i < bmd.Stride; i++)
        {
          // Bits are inverted because 1 means black in rows but white in the palette. Stride
          // padding becomes 0xFF, and bits past line_length in the last byte, which are 0 in the
          // row, turn white too.
          white[y * bmd.Stride + i] = (byte)(i < lines[y].Length ? ~lines[y][i] : 0xFF);
        }
      }
      Marshal.Copy(white, 0, bmd.Scan0, white.Length);
      _bmSeite.UnlockBits(bmd);
    }

    /// <summary>
    /// Key: code length in the upper, code bits in the lower 16 bits; value: run length.
    /// </summary>
    private static Dictionary<int, int> get_Codes(string[] term, string[] makeup)
    {
      // Terminating index i means run i (0 to 63), makeup i means 64 to 1728, and ext_makeup goes
      // into both colors as 1792 to 2560. Add throws on a duplicate key, so each color's codes
      // must be unique.
      Dictionary<int, int> codes = new Dictionary<int, int>();
      for (int i = 0; i < term.Length; i++)
      {
        codes.Add((term[i].Length << 16) | Convert.ToInt32(term[i], 2), i);
      }
      for (int i = 0; i < makeup.Length; i++)
      {
        codes.Add((makeup[i].Length << 16) | Convert.ToInt32(makeup[i], 2), 64 * (i + 1));
      }
      for (int i = 0; i < ext_makeup.Length; i++)
      {
        codes.Add((ext_makeup[i].Length << 16) | Convert.ToInt32(ext_makeup[i], 2), 1792 + 64 * i);
      }
      return codes;
    }
    #endregion privat

    #region Modified Huffman (T.4) code tables
    private static readonly string[] white_term =
    {
      "00110101", "000111", "0111", "1000", "1011", "1100", "1110", "1111",
      "10011", "10100", "00111", "01000", "001000", "000011", "110100", "110101",
      "101010", "101011", "0100111", "0001100", "0001000", "0010111", "0000011", "0000100",
      "0101000", "0101011", "0010011", "0100100", "0011000", "00000010", "00000011", "00011010",
      "00011011", "00010010", "00010011", "00010100", "00010101", "00010110", "00010111", "00101000",
      "00101001", "00101010", "00101011", "00101100", "00101101", "00000100", "00000101", "00001010",
      "00001011", "01010010", "01010011", "01010100", "01010101", "00100100", "00100101", "01011000",
      "01011001", "01011010", "01011011", "01001010", "01001011", "00110010", "00110011", "00110100"
    };
    private static readonly string[] white_makeup =
    {
      "11011", "10010", "010111", "0110111", "00110110", "00110111", "01100100", "01100101",
      "01101000", "01100111", "011001100", "011001101", "011010010", "011010011", "011010100", "011010101",
      "011010110", "011010111", "011011000", "011011001", "011011010", "011011011", "010011000", "010011001",
      "010011010", "011000", "010011011"
    };
    private static readonly string[] black_term =
    {
      "0000110111", "010", "11", "10", "011", "0011", "0010", "00011",
      "000101", "000100", "0000100", "0000101", "0000111", "00000100", "00000111", "000011000",
      "0000010111", "0000011000", "0000001000", "00001100111", "00001101000", "00001101100", "00000110111", "00000101000",
      "00000010111", "00000011000", "000011001010", "000011001011", "000011001100", "000011001101", "000001101000", "000001101001",
      "000001101010", "000001101011", "000011010010", "000011010011", "000011010100", "000011010101", "000011010110", "000011010111",
      "000001101100", "000001101101", "000011011010", "000011011011", "000001010100", "000001010101", "000001010110", "000001010111",
      "000001100100", "000001100101", "000001010010", "000001010011", "000000100100", "000000110111", "000000111000", "000000100111",
      "000000101000", "000001011000", "000001011001", "000000101011", "000000101100", "000001011010", "000001100110", "000001100111"
    };
    private static readonly string[] black_makeup =
    {
      "0000001111", "000011001000", "000011001001", "000001011011", "000000110011", "000000110100", "000000110101", "0000001101100",
      "0000001101101", "0000001001010", "0000001001011", "0000001001100", "0000001001101", "0000001110010", "0000001110011", "0000001110100",
      "0000001110101", "0000001110110", "0000001110111", "0000001010010", "0000001010011", "0000001010100", "0000001010101", "0000001011010",
      "0000001011011", "0000001100100", "0000001100101"
    };
    private static readonly string[] ext_makeup =
    {
      "00000001000", "00000001100", "00000001101", "000000010010", "000000010011", "000000010100", "000000010101", "000000010110",
      "000000010111", "000000011100", "000000011101", "000000011110", "000000011111"
    };
    // built after the tables above (static fields are set in order)
    private static Dictionary<int, int> white_codes = get_Codes(white_term, white_makeup);
    private static Dictionary<int, int> black_codes = get_Codes(black_term, black_makeup);
    #endregion
  }
}
