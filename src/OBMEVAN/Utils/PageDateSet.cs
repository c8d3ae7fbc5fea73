/*
 * Holds the state used while printing pages for a SysPrint: the current page's PrintPageEventArgs
 * and index, an optional background bitmap, an IsNext flag and the list of items to draw. Each
 * PrintInfo describes one item at X and Y, which may be text in Data, an image, or a line ending
 * at X1 and Y1, as flagged by IsImage and IsLine. PrintInfos keeps those items in insertion order
 * in an ArrayList. It answers out-of-range reads with null and ignores out-of-range removals,
 * rather than throwing.
 */
using System;
using System.Drawing.Printing;
using System.Drawing;

namespace OBMEVAN.Utils
{
    //分页数据
    public class PageDateSet
    {
        /// <summary>
        /// The printer this page data belongs to, fixed at construction.
        /// </summary>
        private SysPrint _print = null;
        private string _backImageUrl = "";
        private PrintPageEventArgs _currPageArg = null;
        private bool _isOwnerPrint = false;
        private int _currPageIndex = 0;
        private bool _isPrintBackImage = true;
        private Bitmap _pageBackImage = null;
        /// <summary>
        /// Created once and exposed without a setter, so the same list is reused; emptying it
        /// between pages goes through its Clear method.
        /// </summary>
        private PrintInfos _currPageData = new PrintInfos();
        private bool _isNext = false;

        public PageDateSet(SysPrint print)
        {
            _print = print;
        }

        public SysPrint Printer
        {
            get
            {
                return _print;
            }
        }

        public string BackImageUrl
        {
            get
            {
                return _backImageUrl;
            }
            set
            {
                // The path is stored even when no file exists there. The bitmap is loaded only for
                // an existing file, and if loading fails the exception is discarded and
                // PageBackImage keeps its previous value.
                _backImageUrl = value;
                if (System.IO.File.Exists(_backImageUrl))
                {
                    try
                    {
                        _pageBackImage = new Bitmap(_backImageUrl);
                    }
                    catch
                    {
                    }
                }
            }
        }

        public PrintPageEventArgs CurrPageArg
        {
            get
            {
                return _currPageArg;
            }
            set
            {
                _currPageArg = value;
            }
        }

        public bool IsOwnerPrint
        {
            get
            {
                return _isOwnerPrint;
            }
            set
            {
                _isOwnerPrint = value;
            }
        }

        public int CurrPageIndex
        {
            get
            {
                return _currPageIndex;
            }
            set
            {
                _currPageIndex = value;
            }
        }

        public bool IsPrintBackImage
        {
            get
            {
                return _isPrintBackImage;
            }
            set
            {
                _isPrintBackImage = value;
            }
        }

        public Bitmap PageBackImage
        {
            get
            {
                return _pageBackImage;
            }
            set
            {
                _pageBackImage = value;
            }
        }

        public PrintInfos CurrPageData
        {
            get
            {
                return _currPageData;
            }
        }

        public bool IsNext
        {
            get
            {
                return _isNext;
            }
            set
            {
                _isNext = value;
            }
        }
    }

    //打印信息信息
    public class PrintInfo
    {
        private string _data;
        private float _x;
        private float _y;
        private float _x1 = 0;
        private float _y1 = 0;
        private bool _isImage = false;
        private bool _isLine = false;
        private Bitmap _image = null;

        public PrintInfo()
        {
        }

        public float X
        {
            get
            {
                return _x;
            }
            set
            {
                _x = value;
            }
        }

        public float Y
        {
            get
            {
                return _y;
            }
            set
            {
                _y = value;
            }
        }

        public bool IsImage
        {
            get
            {
                return _isImage;
            }
            set
            {
                _isImage = value;
            }
        }

        public bool IsLine
        {
            get
            {
                return _isLine;
            }
            set
            {
                _isLine = value;
            }
        }

        public float X1
        {
            get
            {
                return _x1;
            }
            set
            {
                _x1 = value;
            }
        }

        public float Y1
        {
            get
            {
                return _y1;
            }
            set
            {
                _y1 = value;
            }
        }

        public Bitmap Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
            }
        }

        public string Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
            }
        }
    }

    //打印信息
    public class PrintInfos
    {
        /// <summary>
        /// Untyped list; Add accepts only PrintInfo, so every element is one.
        /// </summary>
        private System.Collections.ArrayList _datas = new System.Collections.ArrayList();

        public PrintInfos()
        {
        }

        public void Add(PrintInfo info)
        {
            // Null and an item already present are ignored. PrintInfo does not override Equals, so
            // Contains compares references, and two separate items with equal values are both
            // kept.
            if (info != null)
            {
                if (!_datas.Contains(info))
                {
                    _datas.Add(info);
                }
            }
        }

        public PrintInfo GetAt(int index)
        {
            // Returns null instead of throwing for an index outside 0 to Count - 1.
            if (index >= 0 && index < _datas.Count)
            {
                return _datas[index] as PrintInfo;
            }
            return null;
        }

        public void Remove(int index)
        {
            // Out-of-range indexes are ignored silently.
            if (index >= 0 && index < _datas.Count)
            {
                _datas.RemoveAt(index);
            }
        }

        public void Clear()
        {
            _datas.Clear();
        }

        public int Count
        {
            get
            {
                return _datas.Count;
            }
        }
    }
}
