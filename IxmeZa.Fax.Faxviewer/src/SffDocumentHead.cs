namespace IxmeZa.Fax.Faxviewer
{
  internal class SffDocumentHead
  {
    private const int readlen_byte = 1;
    private const int readlen_word = 2;
    private const int readlen_dword = 4;

    private uint sff_id;
    //SffDocumentHead.version BYTE Versionsnummer der Struktur 01
    private byte version;
    //SffDocumentHead.reserved BYTE
    private byte reserved;
    //SffDocumentHead.user_information WORD Vom Benutzer verwendbares Element
    private ushort user_information;
    //SffDocumentHead.page_count WORD Anzahl der Seitenkopfstrukturen in der SFF-Datei
    private ushort _page_count;
    //SffDocumentHead.offset_first_page_header WORD Offset im File zur ersten Seitenkopfstruktur
    private ushort _offset_first_page_header;
    //SffDocumentHead.offset_last_page_header DWORD Offset im File zur letzten Seitenkopfstruktur
    private uint offset_last_page_header;
    //SffDocumentHead.offset_document_end DWORD Vorlageinformations-Begrenzer bzw. Offset im File zum Dateiende
    private uint offset_document_end;

    public SffDocumentHead(ref byte[] data,ref int byte_pos)
    {
      get_Document_Head(ref byte_pos, ref data);
    }

    public ushort Offset_first_page_header { get { return _offset_first_page_header; } }
    public ushort Page_count { get { return _page_count; } }
    /// <summary>
    /// The signature is compared as the first four bytes read little-endian into one 32-bit value.
    /// </summary>
    public bool isSFF { get { return sff_id == 1717986899; } }

    #region privat
    private void get_Document_Head(ref int byte_pos,ref byte[] data)
    {
      
      sff_id = ShiftDword(ref byte_pos, ref data);
      // On a wrong signature only four bytes are consumed and every other field stays zero.
      if (!isSFF) //Prüfung des Filetags
      {
        return;
      }
      version = ShiftByte(ref byte_pos, ref data);
      reserved = ShiftByte(ref byte_pos, ref data);
      user_information = ShiftWord(ref byte_pos, ref data);
      _page_count = ShiftWord(ref byte_pos, ref data);
      // Fields run 4+1+1+2+2+2+4+4 bytes, so after a full read the position is 20, matching the
      // default first page offset.
      _offset_first_page_header = ShiftWord(ref byte_pos, ref data);
      offset_last_page_header = ShiftDword(ref byte_pos, ref data);
      offset_document_end = ShiftDword(ref byte_pos, ref data);
    }

    /// <summary>
    /// No bounds check: reading past the array end throws IndexOutOfRangeException.
    /// </summary>
    private byte ShiftByte(ref int byte_pos,ref byte[] data)
    {
      byte b = data[byte_pos];
      byte_pos += readlen_byte;
      return b;
    }
    private ushort ShiftWord(ref int byte_pos, ref byte[] data)
    {
      // Words are little-endian: bytes 0x14, 0x00 give 20.
      ushort us = (ushort)(data[byte_pos] |(data[byte_pos+1] << 8));
      byte_pos += readlen_word;
      return us;
    }
    private uint ShiftDword(ref int byte_pos, ref byte[] data)
    {
      // The shift by 24 can set the sign bit of the int; the cast back to uint restores the full
      // 32-bit value, so large offsets are kept intact.
      int i = (data[byte_pos]) | (data[byte_pos+1] << 8) | (data[byte_pos + 2] << 16) | (data[byte_pos + 3] << 24);
      byte_pos += readlen_dword;
      return (uint)i;
    }
    #endregion privat
  }
}
