/*
 * Declares interfaces only. ICodec builds nested data: its add calls put an int, float, string,
 * nested list, map or dummy either into a list or under a DataKey in a map, bracketed by begin and
 * end calls. CodecBase and IDecoder both extend ICodec; CodecBase is initialized with an IDecoder
 * and an IDataCtrl, and IEncoder with a CodecBase.
 */
namespace DraveRia
{
    public interface ICodec
    {
        int addIntToList(int iVal);
        int addFloatToList(float fVal);
        int addStringToList(string s);
        int addListToList();
        int addMapToList();
        int addDummyToList();
        int addIntToMap(DataKey k, int iVal);
        int addFloatToMap(DataKey k, float fVal);
        int addStringToMap(DataKey k, string s);
        int addListToMap(DataKey k);
        int addMapToMap(DataKey k);
        int addDummyToMap(DataKey k);
        int beginWithList();
        int beginWithMap();
        int endList();
        int endMap();
    }

    public interface CodecBase : ICodec
    {
        bool Init(IDecoder decoder, IDataCtrl dctrl);
        int Poll();
        int PushRawData(byte[] data);
        int ticktok();
    }

    public interface IDataCtrl
    {
        /// <summary>
        /// Both arguments default to -1 when omitted.
        /// </summary>
        bool Init(short compress = -1, short crypto = -1);
        bool Begin();
        void End();
        int ReadData(byte[] out_data);
        int WriteData(byte[] data);
    }

    public interface IDecoder : ICodec
    {
        bool Begin();
        void End();
    }

    public interface IEncoder
    {
        bool Begin();
        void End();
        bool Init(CodecBase codec);
    }
}
