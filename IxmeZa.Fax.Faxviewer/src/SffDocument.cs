/*
 * Turns an SFF fax byte array into a list of page bitmaps. The constructor reads the document
 * header and sets NOSFF if the file tag does not match. Otherwise it decodes pages in order from
 * one shared byte position and passes each bitmap, with running progress, to an optional callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace IxmeZa.Fax.Faxviewer
{
  internal class SffDocument
  {
    public enum enumSTATE
    {
      OK,
      EMPTY,
      NOSFF,
      CORRUPT
    }
    private SffDocumentHead sffDocumentHead;
    /// <summary>
    /// The read cursor, shared by reference between header and page parsing.
    /// </summary>
    private int byte_pos;

    private enumSTATE m_state;
    private List<SffPage> list_sffpages;
    private List<Bitmap> _list_bitmaps;

    private const ushort const_offset_first_page = 20;

    private sendBitmap my_CB;

    public enumSTATE state { get { return m_state; } }
    public SffDocument(ref byte[] data, sendBitmap cb)
    {
      try
      {
        my_CB = cb;
        m_state = enumSTATE.OK;
        list_sffpages = new List<SffPage>();
        _list_bitmaps = new List<Bitmap>();
        get_SffDocumentHeader(ref data);
        if (sffDocumentHead.isSFF)
        {
          get_SffPages(ref data);
        }
        else
        {
          m_state = enumSTATE.NOSFF;
        }
      }
      catch (Exception exp)
      {
        // A failed read (e.g. a file that breaks off) is CORRUPT and keeps any bitmaps already decoded.
        m_state = enumSTATE.CORRUPT;
        Program.ExceptionMsg("001", exp);
      }
      
    }

    public List<Bitmap> list_bitmaps
    {
      get { return _list_bitmaps; }
    }

    #region privat
    private void get_SffDocumentHeader(ref byte[] data)
    {
      sffDocumentHead = new SffDocumentHead(ref data,ref byte_pos);
    }

    private void get_SffPages(ref byte[] data)
    {
      // Reading the header leaves the cursor at byte 20 (4+1+1+2+2+2+4+4), so it only moves when
      // the header points elsewhere.
      if (sffDocumentHead.Offset_first_page_header != const_offset_first_page)
      {
        byte_pos = sffDocumentHead.Offset_first_page_header;
      }

      int progress_step = 100;
      if (sffDocumentHead.Page_count > 1)
      {
        // Integer division: with 3 pages the step is 33, so progress reaches 99, not 100.
        progress_step = 100 / sffDocumentHead.Page_count;
      }

      int progress = 0;
      // At least one page is always parsed. Parsing goes on while the last page read has its
      // header flag set, not up to the page count.
      do
      {
        list_sffpages.Add(new SffPage(ref data,ref byte_pos));
        _list_bitmaps.Add(list_sffpages.Last().bmSeite);
        progress = progress + progress_step;
        if(my_CB != null)
          my_CB(list_sffpages.Last().bmSeite, progress);
      }
      while (list_sffpages.Last().header);
    }
   #endregion privat

  }
}
