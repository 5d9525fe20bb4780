/*
 * Records where a word sits in a text: its start location, the word itself, its length and a
 * WordType, all readable and writable through properties.
 */
namespace Valdavia.Framework.Business
{
    /// <summary>
    /// 词语的在整段文档的轨迹信息
    /// </summary>
    public class WordTraces
    {
        private int _location;
        private int _length;
        private string _word;
        private WordType _wType;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="location">起始位置</param>
        /// <param name="word">词语</param>
        public WordTraces(int location, string word)
        {
            _location = location;
            // Length is taken from the word at construction, so a null word throws here.
            _length = word.Length;
            _word = word;
            // Without a type argument the word is marked WordType.None.
            _wType = WordType.None;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="location">起始位置</param>
        /// <param name="word">词语</param>   
        /// <param name="wType">词语类型</param>     
        public WordTraces(int location, string word,WordType wType)
        {
            _location = location;
            _length = word.Length;
            _word = word;
            _wType = wType;
        }

        /// <summary>
        /// 词语的类型
        /// </summary>
        public WordType WType
        {
            get
            {
                return _wType;
            }
            set
            {
                _wType = value;
            }
        }


        /// <summary>
        /// 词语的起始位置
        /// </summary>
        public int Location
        {
            // Location is stored as given; nothing here checks it against any text.
            get
            {
                return _location;
            }
            set
            {
                _location = value;
            }
        }
        /// <summary>
        /// 词语的长度
        /// </summary>
        public int Length
        {
            get
            {
                return _length;
            }
            set
            {
                _length = value;
            }
        }

        /// <summary>
        /// 词语内容
        /// </summary>
        public string Word
        {
            get
            {
                return _word;
            }
            // Setting Word does not update Length, and setting Length does not change Word, so a
            // caller changing one must keep the other in step.
            set
            {
                _word = value;
            }
        }
    }
}
