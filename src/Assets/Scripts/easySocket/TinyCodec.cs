/*
 * Encodes and decodes a tagged binary format of ints, floats, strings, lists and maps, and builds
 * or checks a handshake packet. Encoding runs through begin, add and end calls: each open
 * container buffers its body on encode_stack, and endList or endMap puts a header with the body's
 * byte length and element count in front of it, then writes the result to the parent or, for the
 * root, to the IDataCtrl. Decoding happens in Poll, which parses one element at a time from the
 * front of its buffer, reports values to the IDecoder and keeps open containers on decode_stack
 * until their byte lengths are used up. Init must run before either side is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;


namespace DraveRia
{
    // 自定义数据编码格式TinyCodec

    // int = |int_type|int_value|
    // |int_type|: 1byte
    // |int_value|: 4bytes

    // float = |float_type|float_value|
    // |float_type|: 1byte
    // |float_value|: 4bytes

    // string = |string_type|string_length|string_value|
    // |string_type|: 1byte
    // |string_length|: 4bytes
    // |string_value|: string_length bytes

    // list = |list_type|list_tank|list_nbr|list_value|
    // |list_type|: 1byte
    // |list_tank|: 4bytes
    // |list_nbr|: 2bytes
    // |list_value|: list_tank bytes

    // map = |map_type|map_tank|map_nbr|map_value|
    // |map_type|: 1byte
    // |map_tank|: 4bytes
    // |map_nbr|: 2bytes
    // |map_value|: map_tank bytes

    public class TinyCodec : CodecBase, ICodec
    {
        //type of codec
        const byte TT_UNKNONW = 0;
        /// <summary>
        /// Type tag held in the first byte of every element header; Poll picks the parser from this
        /// byte alone.
        /// </summary>
        const byte TT_INT = 1;
        const byte TT_FLOAT = 2;
        const byte TT_STRING = 3;
        const byte TT_LIST = 4;
        const byte TT_MAP = 5;
        const byte TT_BIN = 6;
        const byte TT_DUMMY = 240;
        const byte TT_SYNC = 241;
        const byte TT_VALID_MAX = 255;
        const int ERR_OK = 0;
        /// <summary>
        /// Shares the value 0 with ERR_OK, so a parser returning 0 is read by Poll as needing more
        /// bytes; parsers that succeed return their positive consumed byte count instead.
        /// </summary>
        const int ERR_NEED_MORE = 0;
        const int ERR_FAIL = 1;

        //tiny size
        const int TINY_HEADER_SIZE = 5;
        /// <summary>
        /// These 7 header bytes are added to a parent's consumed length together with the child's
        /// body when _checkTop closes the child.
        /// </summary>
        const int TINY_TANK_SIZE = 7;
        /// <summary>
        /// Heartbeats are read and written as fixed 18-byte records; Poll waits until all 18 bytes
        /// are present.
        /// </summary>
        const int TINY_HEARTBEAT_SIZE = 18;

        //cache size
        const int CACHE_BUF_SIZE = 1024 * 4;
        enum StateType
        {
            PST_LIST,
            PST_DICT
        }
        /// <summary>
        /// Encoder frame for one open container: body bytes collect in out_data until endList or
        /// endMap knows the final length and can write the header in front.
        /// </summary>
        class PackState
        {
            public StateType state_type;       //map or list.
            /// <summary>
            /// Raised when a child container is opened, not when it is closed; endList and endMap
            /// copy it into the header's 2-byte count.
            /// </summary>
            public Int16 _size;               //native list or map size.
            public Stream out_data;     //有些是未知的，使用缓冲区
        }
        /// <summary>
        /// Decoder frame for one open container; it is complete once curr_len reaches total, which
        /// _checkTop tests after every element.
        /// </summary>
        class DecodeState
        {
            public StateType state_type;       //map or list.
            public int total;       //解码到map 或着 list 的时候头部标明占用的字节数.
            public int curr_len;    //已经解码了的字节数
            public int depth;       //标记解码的深度
        }
        Stack<PackState> encode_stack;
        Stack<DecodeState> decode_stack;
        /// <summary>
        /// Bytes received but not yet decoded; Poll rebuilds it with only the undecoded tail when
        /// its loop ends without an error.
        /// </summary>
        MemoryStream pending_stream;

        private IDecoder m_decoder;
	    private IDataCtrl m_datactrl;
        /// <summary>
        /// Heartbeat reused for every send; a _seq above 0 marks one that ticktok did not send
        /// because a message was still being encoded.
        /// </summary>
        private TinyHeartBeat m_thb;
	    private int m_heartbeat_seq;

        //默认构造
        public TinyCodec()
        {
            // Only the heartbeat's fixed fields are set here; the stacks and pending stream are
            // created by Init.
            m_thb._seq = 0;
            m_thb.type = TT_SYNC;
            m_thb.i_len = TINY_HEARTBEAT_SIZE;
            m_thb._isack = 0;
            m_thb._ts = 0;
            m_heartbeat_seq = 0;
        }

        // 解析握手协议
        public static bool handshake_valid(HandShakePack hsp)
        {
            // Accepts a packet only when magic holds the fixed constant and magic2 equals random
            // XOR magic, the relation gen_handshake_data writes.
            return (hsp.magic == 0xFE67CD67) && (hsp.magic2 == (hsp.random ^ hsp.magic));
        }

        public static byte[] gen_handshake_data()
        {
            HandShakePack hsp = new HandShakePack();

            // gen random
            Random ran = new Random();
            hsp.magic = 0xFE67CD67; // magic

            // Next(65535) returns 0 to 65534, so the value always fits a UInt16.
            hsp.random = (UInt16)(ran.Next(65535));
            hsp.compress = 0;
            hsp.crypto = 0;
            hsp.version = 1;
            hsp.error = 0xFF;
            hsp.codec = 0;
            hsp.magic2 = hsp.magic ^ hsp.random;

            return Utils.StructToBytes(hsp);
        }

        public bool Init(IDecoder decoder, IDataCtrl dctrl)
        {
            // Returns false without changing any state when either argument is null; encode calls
            // made before a successful Init find encode_stack null.
            if (decoder == null || dctrl == null) return false;
            this.m_decoder = decoder;
            this.m_datactrl = dctrl;

            // Calling Init again replaces both stacks and the pending stream, dropping any partial
            // encode and any undecoded bytes.
            encode_stack = new Stack<PackState>();
		    decode_stack = new Stack<DecodeState>();
            pending_stream = new MemoryStream();

            return true;
        }

        /// <summary>
        /// Returns the number of bytes decoded in this call, 0 when no complete element is
        /// buffered, ERR_FAIL before Init, -2 when a parser fails and -3 when _checkTop fails.
        /// </summary>
        public int Poll()
        {
            if (m_decoder == null || m_datactrl == null) return ERR_FAIL;
            int ret_len = 0;    // 返回已经解码的字节数
            int len = 0;        // 未解释的字节数
            int ret = 0;        // 本次解码字节数
            byte[] malloc_buffer = new byte[CACHE_BUF_SIZE];
            // At most 4096 bytes are read per call; the rest waits for later calls.
            int cnt = m_datactrl.ReadData(malloc_buffer);
            if (cnt > 0)
            {
                pending_stream.Write(malloc_buffer, 0, cnt);
                pending_stream.Flush();
            }

            len = (int)pending_stream.Length;
            if (len < 1) return 0;

            pending_stream.Seek(ret_len, SeekOrigin.Begin);
            // pending_data is trimmed after each element, so every parser sees the current element
            // at index 0 and treats data.Length as the bytes left.
            byte[] pending_data = pending_stream.ToArray();

            while (ret_len < len)
            {
                // With fewer than the 5 header bytes the element cannot even be identified yet.
                if ((len - ret_len) < TINY_HEADER_SIZE)
                { 
                    // 等待更多数据
                    break;
                }

                // Only the type byte is used here; each parser reads the header it needs again.
                switch (Utils.BytesToStruct<TinyHeader>(pending_data, 0, TINY_HEADER_SIZE).type)
                {
                    case TT_INT:
                        ret = _parseInt(pending_data);
                        break;
                    case TT_FLOAT:
                        ret = _parseFloat(pending_data);
                        break;
                    case TT_STRING:
                        ret = _parseString(pending_data);
                        break;
                    case TT_LIST:
                        ret = _parseList(pending_data);
                        break;
                    case TT_MAP:
                        ret = _parseMap(pending_data);
                        break;
                    case TT_SYNC:
                        ret = _parseHeartBeat(pending_data);
                        break;
                    case TT_DUMMY:
                        ret = _parseDummy();
                        break;
                    default:
                        // Any other tag, TT_BIN included, gives -1 and Poll returns -2.
                        ret = -1;
                        break;
                }

                // Every parser returns 0 before calling the decoder or changing decode_stack, so
                // the same element is parsed again from its start once more bytes arrive.
                if (ret == ERR_NEED_MORE)
                {
                    // 等待更多数据完整解码出来
                    break;
                }

                // ERR_FAIL equals 1, which no successful parse returns because the smallest
                // element is 5 bytes. On this return and on -3 the pending stream is not rebuilt,
                // so it still holds the bytes already decoded earlier in this call.
                if (ret < 0 || ret == ERR_FAIL)
                {
                    // 序列化出现致命错误
                    return -2;
                }

                // Closes every container whose byte count is now used up, possibly several levels
                // at once.
                if (_checkTop() != 0)
                {
                    // struct校验出现失败,非struct的字节码
                    return -3;
                }

                // 解码出来返回了
                ret_len += ret;
                // Drops the consumed prefix; e.g. 12 bytes with a 5-byte int at the front leaves
                // the last 7.
                pending_data = Enumerable.Take(Enumerable.Skip(pending_data, ret), pending_data.Length - ret).ToArray();
            }

            // 清理掉已经解码的部分
            pending_stream.Close();

            // Only the undecoded tail, such as half of an element, carries over to the next Poll
            // or PushRawData.
            pending_stream = new MemoryStream();
            if (pending_data.Length != 0)
            {
                pending_stream.Write(pending_data, 0, pending_data.Length);
                pending_stream.Flush();
            }

            return ret_len;
        }

        // 直接压入收到的原始字节，由Poll解码
        public int PushRawData(byte[] data)
        {
            // Returns -1 before Init.
            if (pending_stream == null) return -ERR_FAIL;
            // Seeking to the end appends after any undecoded tail wherever the position was left.
            pending_stream.Seek(0, SeekOrigin.End);
            pending_stream.Write(data, 0, data.Length);
            pending_stream.Flush();
            return data.Length;
        }

        /// <summary>
        /// Pops each finished container from the top down, tells the decoder to end it and credits
        /// the parent with the child's body length plus its 7-byte header. Example: a list with
        /// total 10 inside a map; once the list's curr_len reaches 10 it is ended and popped, and
        /// the map's curr_len grows by 17. An empty container with total 0 is closed by the first
        /// check after it is pushed.
        /// </summary>
        private int _checkTop()
        {
            int i = 0;

            // 递归向上检查是否解码到了和头部标注一样长度的实体
            while (decode_stack.Count > 0)
            {
                DecodeState temp_state_ptr = decode_stack.Peek();
                if (temp_state_ptr.curr_len < temp_state_ptr.total)
                {
                    break;
                }
                switch (temp_state_ptr.state_type)
                {
                    case StateType.PST_LIST:
                        m_decoder.endList();
                        i = temp_state_ptr.total;
                        decode_stack.Pop();
                        break;
                    case StateType.PST_DICT:
                        m_decoder.endMap();
                        i = temp_state_ptr.total;
                        decode_stack.Pop();
                        break;
                    default:
                        return ERR_FAIL;
                }
                /*返回上级时，由于GC的原因，上级状态需要重置*/
                if (decode_stack.Count > 0)
                {
                    decode_stack.Peek().curr_len += i + TINY_TANK_SIZE;
                }// 退层加偏移量
            }
            return ERR_OK;
        }

        /// <summary>
        /// Decodes an int element. Inside a list it is a value and takes 5 bytes. Inside a map it
        /// is a key, and the value header after it is read in the same call, so the count returned
        /// covers key and value: 10 for an int, float or dummy value, 10 plus the length for a
        /// string, and 12 for a nested container whose body is then decoded under a newly pushed
        /// frame.
        /// </summary>
        private int _parseInt(byte[] data)
        {
            // A scalar with no open container returns ERR_FAIL, which Poll turns into -2, so a
            // stream must start with a list or map.
            if (m_decoder == null || decode_stack.Count == 0)
            {
                return ERR_FAIL;
            }

            if (data.Length < TINY_HEADER_SIZE)
            {
                return ERR_NEED_MORE;
            }

            int index = TINY_HEADER_SIZE;
            TinyHeader header = Utils.BytesToStruct<TinyHeader>(data, 0, TINY_HEADER_SIZE);

            DecodeState temp_state_ptr = (DecodeState)decode_stack.Peek();
            switch (temp_state_ptr.state_type)
            {
                case StateType.PST_LIST:
                    m_decoder.addIntToList(header.i_val);
                    temp_state_ptr.curr_len += index;
                    break;
                case StateType.PST_DICT:
                    // A key is only usable with its value header, so at least 10 bytes are needed.
                    if ((data.Length - TINY_HEADER_SIZE) < TINY_HEADER_SIZE)
                    {
                        return ERR_NEED_MORE;
                    }
                    TinyHeader temp_d_header = Utils.BytesToStruct<TinyHeader>(data, index, TINY_HEADER_SIZE);
                    DataKey temp_key = new DataKey(header.i_val);
                    switch (temp_d_header.type)
                    {
                        case TT_INT:
                            m_decoder.addIntToMap(temp_key, temp_d_header.i_val);
                            index += TINY_HEADER_SIZE;
                            temp_state_ptr.curr_len += index;
                            break;
                        case TT_FLOAT:
                            m_decoder.addFloatToMap(temp_key, temp_d_header.f_val);

                            index += TINY_HEADER_SIZE;
                            temp_state_ptr.curr_len += index;
                            break;
                        case TT_DUMMY:
                            m_decoder.addDummyToMap(temp_key);
                            index += TINY_HEADER_SIZE;
                            temp_state_ptr.curr_len += index;
                            break;
                        case TT_STRING:
                            if (temp_d_header.i_len < 0)
                            {
                                return -1;
                            }
                            // Needs the key header, the value header and the whole string; e.g. a
                            // 3-byte string needs 13 bytes.
                            if ((data.Length - TINY_HEADER_SIZE - TINY_HEADER_SIZE) < temp_d_header.i_len)
                            {
                                return ERR_NEED_MORE;
                            }
                            index += TINY_HEADER_SIZE;
                            string temp_str = System.Text.Encoding.UTF8.GetString(data, index, temp_d_header.i_len);
                            m_decoder.addStringToMap(temp_key, temp_str);

                            index += temp_d_header.i_len;
                            temp_state_ptr.curr_len += index;
                            break;
                        case TT_LIST:
                            // Needs 12 bytes, the key header plus the 7-byte container header,
                            // though only the type and length are read here, through a 5-byte
                            // TinyHeader.
                            if ((data.Length - TINY_HEADER_SIZE) < TINY_TANK_SIZE)
                            {
                                return ERR_NEED_MORE;
                            }

                            DecodeState temp_list_nstate = new DecodeState(); // 内层map解码状态
                            temp_list_nstate.total = temp_d_header.i_len;
                            temp_list_nstate.curr_len = 0;
                            temp_list_nstate.depth = temp_state_ptr.depth + 1;
                            temp_list_nstate.state_type = StateType.PST_LIST;
                            m_decoder.addListToMap(temp_key);
                            decode_stack.Push(temp_list_nstate);   // 递归
                            // The parent is credited only with the 5 key bytes now; the child's
                            // header and body are added by _checkTop when the child closes.
                            temp_state_ptr.curr_len += index;

                            index += TINY_TANK_SIZE;
                            break;
                        case TT_MAP:
                            if ((data.Length - TINY_HEADER_SIZE) < TINY_TANK_SIZE)
                            {
                                return ERR_NEED_MORE;
                            }
                            DecodeState temp_dict_nstate = new DecodeState();
                            temp_dict_nstate.total = temp_d_header.i_len;
                            temp_dict_nstate.curr_len = 0;
                            temp_dict_nstate.depth = temp_state_ptr.depth + 1;
                            temp_dict_nstate.state_type = StateType.PST_DICT;
                            m_decoder.addMapToMap(temp_key);
                            decode_stack.Push(temp_dict_nstate);   // 递归
                            temp_state_ptr.curr_len += index;       // 标明前i TINY_TANK_SIZE个字节已经接收完了

                            index += TINY_TANK_SIZE;
                            break;
                        default:
                            return ERR_FAIL;
                    }
                    break;
            }

            return index;
        }

        /// <summary>
        /// A float is accepted only as a list element; inside a map it would be a key, and float
        /// keys fail.
        /// </summary>
        private int _parseFloat(byte[] data)
        {
            if (m_decoder == null || decode_stack.Count == 0)
            {
                return ERR_FAIL;
            }

            if (data.Length < TINY_HEADER_SIZE)
            {
                return ERR_NEED_MORE;
            }

            int index = TINY_HEADER_SIZE;
            TinyHeader header = Utils.BytesToStruct<TinyHeader>(data, 0, TINY_HEADER_SIZE);

            DecodeState temp_state_ptr = decode_stack.Peek();
            switch (temp_state_ptr.state_type)
            {
                case StateType.PST_LIST:
                    m_decoder.addFloatToList(header.f_val);
                    temp_state_ptr.curr_len += index;
                    break;
                case StateType.PST_DICT:
                    return ERR_FAIL;   // key 不是float
                default:
                    return ERR_FAIL;
            }

            return index;
        }

        /// <summary>
        /// Decodes a string element: a 5-byte header whose length field gives the byte count, then
        /// the bytes read as UTF-8. Inside a list it is a value; inside a map it is a key whose
        /// value is handled as in _parseInt, with every offset shifted by the key's length.
        /// </summary>
        private int _parseString(byte[] data)
        {
            if (m_decoder == null || decode_stack.Count == 0)
            {
                return ERR_FAIL;
            }

            if (data.Length < TINY_HEADER_SIZE)
            {
                return ERR_NEED_MORE;
            }

            TinyHeader header = Utils.BytesToStruct<TinyHeader>(data, 0, TINY_HEADER_SIZE);

            int str_len = (int)header.i_len;
            if (str_len < 0)
            {
                return -1;
            }
            // A negative length returns -1, which Poll reports as -2; a short buffer waits
            // instead. E.g. length 4 needs 9 bytes.
            if (data.Length - TINY_HEADER_SIZE < str_len)
            {
                return ERR_NEED_MORE;
            }
            int index = TINY_HEADER_SIZE;
            string temp_str = System.Text.Encoding.UTF8.GetString(data, TINY_HEADER_SIZE, str_len);

            DecodeState temp_state_ptr = decode_stack.Peek();
            switch (temp_state_ptr.state_type)
            {
                case StateType.PST_LIST:
                    m_decoder.addStringToList(temp_str);

                    index += str_len;
                    temp_state_ptr.curr_len += index;
                    break;
                case StateType.PST_DICT:
                    // The key string and a full 5-byte value header must both be present before
                    // anything is reported.
                    if ((data.Length - TINY_HEADER_SIZE - str_len) < TINY_HEADER_SIZE)
                    {
                        return ERR_NEED_MORE;
                    }

                    index += str_len;
                    TinyHeader temp_val_header = Utils.BytesToStruct<TinyHeader>(data, index, TINY_HEADER_SIZE);

                    DataKey temp_key = new DataKey(temp_str);
                    switch (temp_val_header.type)
                    {
                        case TT_INT:
                            m_decoder.addIntToMap(temp_key, temp_val_header.i_val);

                            index += TINY_HEADER_SIZE;
                            temp_state_ptr.curr_len += index;
                            break;
                        case TT_FLOAT:
                            m_decoder.addFloatToMap(temp_key, temp_val_header.f_val);
                            index += TINY_HEADER_SIZE;
                            temp_state_ptr.curr_len += index;
                            break;
                        case TT_DUMMY:
                            m_decoder.addDummyToMap(temp_key);
                            index += TINY_HEADER_SIZE;
                            temp_state_ptr.curr_len += index;
                            break;
                        case TT_STRING:
                            if (temp_val_header.i_len < 0)
                            {
                                return -1;
                            }
                            // E.g. a 3-byte key with a 4-byte string value needs 5 + 3 + 5 + 4 =
                            // 17 bytes.
                            if ((data.Length - TINY_HEADER_SIZE - str_len - TINY_HEADER_SIZE) < temp_val_header.i_len)
                            {
                                return ERR_NEED_MORE;
                            }

                            index += TINY_HEADER_SIZE;
                            string temp_str2 = System.Text.Encoding.UTF8.GetString(data, index, temp_val_header.i_len);
                            m_decoder.addStringToMap(temp_key, temp_str2);

                            index += temp_val_header.i_len;
                            temp_state_ptr.curr_len += index;
                            break;
                        case TT_LIST:
                            if ((data.Length - TINY_HEADER_SIZE - str_len) < TINY_TANK_SIZE)
                            {
                                return ERR_NEED_MORE;
                            }

                            // As in _parseInt, only the key bytes are credited now; the container
                            // header and body come back through _checkTop.
                            temp_state_ptr.curr_len += index; // 读取前 i 个字节字段完成
                            DecodeState temp_list_nstate = new DecodeState();
                            temp_list_nstate.curr_len = 0;
                            temp_list_nstate.depth = temp_state_ptr.depth + 1;
                            temp_list_nstate.state_type = StateType.PST_LIST;
                            temp_list_nstate.total = temp_val_header.i_len;
                            m_decoder.addListToMap(temp_key);
                            decode_stack.Push(temp_list_nstate); 
                            index += TINY_TANK_SIZE;
                            break;
                        case TT_MAP:
                            if ((data.Length - TINY_HEADER_SIZE - str_len) < TINY_TANK_SIZE)
                            {
                                return ERR_NEED_MORE;
                            }

                            temp_state_ptr.curr_len += index; // 读取前 i 个字节字段完成
                            DecodeState temp_dict_nstate = new DecodeState();
                            temp_dict_nstate.curr_len = 0;
                            temp_dict_nstate.depth = temp_state_ptr.depth + 1;
                            temp_dict_nstate.state_type = StateType.PST_DICT;
                            temp_dict_nstate.total = temp_val_header.i_len;
                            m_decoder.addMapToMap(temp_key);
                            decode_stack.Push(temp_dict_nstate);

                            index += TINY_TANK_SIZE;
                            break;
                        default:
                            return ERR_FAIL;
                    }
                    break;
            }

            return index;
        }

        /// <summary>
        /// Opens a list found at element position: as the root when nothing is open, otherwise
        /// through addListToList. It returns the 7 header bytes and pushes a frame whose total is
        /// the body length, so the elements are decoded by later passes of Poll's loop.
        /// </summary>
        private int _parseList(byte[] data)
        {
            if (data.Length < TINY_TANK_SIZE)
            {
                return ERR_NEED_MORE;
            }

            TinyTank tank = Utils.BytesToStruct<TinyTank>(data, 0, TINY_TANK_SIZE);

            DecodeState temp_state = new DecodeState();// 准备入栈
            temp_state.total = tank.i_len;
            temp_state.state_type = StateType.PST_LIST;
            temp_state.curr_len = 0;
            // Depth starts at 0 here even when the list is nested; only the key parsers set depth
            // from the parent.
            temp_state.depth = 0;

            if (decode_stack.Count == 0)
            {
                m_decoder.beginWithList();
            }
            else
            {
                m_decoder.addListToList();
            }

            // 将状态压栈
            decode_stack.Push(temp_state);

            return TINY_TANK_SIZE;
        }

        /// <summary>
        /// Same as _parseList for a map; when a container is already open it is reported with
        /// addMapToList.
        /// </summary>
        private int _parseMap(byte[] data)
        {
            if (data.Length < TINY_TANK_SIZE)
            {
                return ERR_NEED_MORE;
            }

            TinyTank tank = Utils.BytesToStruct<TinyTank>(data, 0, TINY_TANK_SIZE);

            DecodeState temp_state = new DecodeState();// 准备入栈
            temp_state.total = tank.i_len;
            temp_state.state_type = StateType.PST_DICT;
            temp_state.curr_len = 0;
            temp_state.depth = 0;

            if (decode_stack.Count == 0)
            {
                m_decoder.beginWithMap();
            }
            else
            {
                m_decoder.addMapToList();
            }
            // 将状态压栈
            decode_stack.Push(temp_state);

            return TINY_TANK_SIZE;
        }

        // 列表里的占位元素（map里的占位随键一起解析）
        private int _parseDummy()
        {
            // A dummy element on its own is valid only inside a list and returns -1 otherwise; a
            // dummy map value is consumed together with its key.
            if (decode_stack.Count == 0 || decode_stack.Peek().state_type != StateType.PST_LIST) return -1;
            m_decoder.addDummyToList();
            decode_stack.Peek().curr_len += TINY_HEADER_SIZE;
            return TINY_HEADER_SIZE;
        }

        /// <summary>
        /// 解析心跳包，返回ACK标记告知是否需要回复心跳
        /// </summary>
        private int _parseHeartBeat(byte[] data)
        {
            // Consumes a complete 18-byte heartbeat without reporting it to the decoder or
            // touching decode_stack; the return value is the byte count, whatever the ack field
            // holds.
            if (data.Length < TINY_HEARTBEAT_SIZE)
            {
                return ERR_NEED_MORE;
            }

            TinyHeartBeat tank = Utils.BytesToStruct<TinyHeartBeat>(data, 0, TINY_HEARTBEAT_SIZE);
            int needikake = tank._isack; // int
            return TINY_HEARTBEAT_SIZE;
        }

        /// <summary>
        /// Stamps the heartbeat with the current time and the next sequence number. With no message
        /// being encoded it is sent at once and its sequence cleared; otherwise it is kept for
        /// endMap to send after the root map. The first tick has sequence 0, so if it is deferred
        /// the _seq &gt; 0 test in endMap does not send it.
        /// </summary>
        public int ticktok()
        {
            m_thb._ts = Utils.CurrentTS();
            m_thb._seq = m_heartbeat_seq;
            m_heartbeat_seq++;
            if (encode_stack.Count == 0)
            {
                byte[] data = Utils.StructToBytes(m_thb);
                m_datactrl.WriteData(data);
                m_thb._seq = 0; // 发出，清除序列号
            }

            return 0;
        }

        ///			encode api
        public int addIntToList(int iVal)
        {
            // Each add method checks that the innermost open container has the right kind and
            // throws otherwise; the value is appended to that container's buffered body and its
            // element count is raised.
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_LIST)
            {
                throw (new Exception("Invalid Encoding status!"));
            }
            TinyHeader header = new TinyHeader();
            header.type = TT_INT;
            header.i_val = iVal;

            byte[] temp = Utils.StructToBytes(header);
            PackState temp_state = encode_stack.Peek();
            temp_state.out_data.Write(temp, 0, temp.Length);
            temp_state._size++;

            return ERR_OK;
        }

        public int addFloatToList(float fVal)
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_LIST)
            {
                throw (new Exception("Invalid Encoding status!"));
            }
            TinyHeader header = new TinyHeader();
            header.type = TT_FLOAT;
            header.f_val = fVal;

            byte[] temp = Utils.StructToBytes(header);
            PackState temp_state = encode_stack.Peek();
            temp_state.out_data.Write(temp, 0, temp.Length);
            temp_state._size++;

            return ERR_OK;
        }

        public int addStringToList(string s)
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_LIST)
            {
                throw (new Exception("Invalid Encoding status!"));
            }
            PackState temp_state = encode_stack.Peek();
            TinyHeader header = new TinyHeader();

            // The header's length is the byte count from Utils.StringToBytes, which may differ
            // from the character count.
            byte[] pStr = Utils.StringToBytes(s);
            header.type = TT_STRING;
            header.i_len = pStr.Length;
            byte[] temp = Utils.StructToBytes(header);
            temp_state.out_data.Write(temp, 0, temp.Length);
            temp_state.out_data.Write(pStr, 0, pStr.Length);
            temp_state._size++;
            return ERR_OK;
        }

        // 占位元素 = |dummy_type|0|
        public int addDummyToList()
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_LIST)
            {
                throw new Exception("Invalid Encoding status!");
            }
            TinyHeader header = new TinyHeader();
            header.type = TT_DUMMY;

            byte[] temp = Utils.StructToBytes(header);
            PackState temp_state = encode_stack.Peek();
            temp_state.out_data.Write(temp, 0, temp.Length);
            temp_state._size++;

            return ERR_OK;
        }

        /// <summary>
        /// Opens a nested list with its own buffer; the parent's count rises now, but the child's
        /// bytes reach the parent only when endList pops it, and until then later adds go to the
        /// child.
        /// </summary>
        public int addListToList()
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_LIST)
            {
                throw new Exception("Invalid Encoding status!");
            }
            PackState temp_old_state = encode_stack.Peek();

            PackState nstate = new PackState();
            nstate.state_type = StateType.PST_LIST;
            nstate.out_data = new MemoryStream();
            nstate._size = 0;
            encode_stack.Push(nstate);

            temp_old_state._size++;

            return ERR_OK;
        }

        public int addMapToList()
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_LIST)
            {
                throw new Exception("Invalid Encoding status!");
            }
            PackState temp_old_state = encode_stack.Peek();

            PackState nstate = new PackState();
            nstate.state_type = StateType.PST_DICT;
            nstate.out_data = new MemoryStream();
            nstate._size = 0;
            encode_stack.Push(nstate);

            temp_old_state._size++;

            return ERR_OK;
        }

        /// <summary>
        /// Writes a map key as an int header, or as a string header followed by its bytes; the
        /// value must be written right after it, since the decoder reads key and value in one step.
        /// </summary>
        private int _pack_map_key(DataKey k, PackState ps)
        {
            TinyHeader temp_header = new TinyHeader();
            byte[] key_data = null;
            byte[] key_str = null;

            switch (k.Type)
            {
                case DataKey.DataKeyType.KTP_INT:
                    temp_header.type = TT_INT;
                    temp_header.i_val = k.i_key;
                    break;
                case DataKey.DataKeyType.KTP_STR:
                    temp_header.type = TT_STRING;
                    key_str = Utils.StringToBytes(k.s_key);
                    temp_header.i_len = key_str.Length;
                    break;
                default:
                    break;
            }
            key_data = Utils.StructToBytes(temp_header);

            ps.out_data.Write(key_data, 0, key_data.Length);
            if (key_str != null)
            {
                ps.out_data.Write(key_str, 0, key_str.Length);
            }

            return ERR_OK;
        }

        public int addIntToMap(DataKey k, int iVal)
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_DICT)
            {
                throw new Exception("Invalid Encoding status!");
            }
            PackState ps = encode_stack.Peek();
            _pack_map_key(k, ps);

            TinyHeader header = new TinyHeader();
            header.type = TT_INT;
            header.i_val = iVal;

            byte[] temp = Utils.StructToBytes(header);
            ps.out_data.Write(temp, 0, temp.Length);

            ps._size++;

            return ERR_OK;
        }

        public int addFloatToMap(DataKey k, float fVal)
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_DICT)
            {
                throw new Exception("Invalid Encoding status!");
            }
            PackState ps = encode_stack.Peek();
            _pack_map_key(k, ps);

            TinyHeader header = new TinyHeader();
            header.type = TT_FLOAT;
            header.f_val = fVal;

            byte[] temp = Utils.StructToBytes(header);
            ps.out_data.Write(temp, 0, temp.Length);

            ps._size++;

            return ERR_OK;
        }

        public int addStringToMap(DataKey k, string s)
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_DICT)
            {
                throw new Exception("Invalid Encoding status!");
            }

            PackState ps = encode_stack.Peek();
            this._pack_map_key(k, ps);

            byte[] pStr = Utils.StringToBytes(s);
            TinyHeader header = new TinyHeader();
            header.type = TT_STRING;
            header.i_len = pStr.Length;

            byte[] temp = Utils.StructToBytes(header);
            ps.out_data.Write(temp, 0, temp.Length);
            ps.out_data.Write(pStr, 0, pStr.Length);

            ps._size++;

            return ERR_OK;
        }

        public int addDummyToMap(DataKey k)
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_DICT)
            {
                throw new Exception("Invalid Encoding status!");
            }
            PackState ps = encode_stack.Peek();
            _pack_map_key(k, ps);

            TinyHeader header = new TinyHeader();
            header.type = TT_DUMMY;

            byte[] temp = Utils.StructToBytes(header);
            ps.out_data.Write(temp, 0, temp.Length);

            ps._size++;

            return ERR_OK;
        }

        public int addListToMap(DataKey k)
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_DICT)
            {
                throw new Exception("Invalid Encoding status!");
            }
            PackState old_ps = encode_stack.Peek();
            // The key goes into the parent's buffer now, and endList appends the child's header
            // and body after it, giving key then container as the decoder expects.
            this._pack_map_key(k, old_ps);

            PackState ps = new PackState();
            ps.state_type = StateType.PST_LIST;
            ps.out_data = new MemoryStream();

            encode_stack.Push(ps);

            old_ps._size++;

            return ERR_OK;
        }

        public int addMapToMap(DataKey k)
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_DICT)
            {
                throw new Exception("Invalid Encoding status!");
            }
            PackState old_ps = encode_stack.Peek();
            this._pack_map_key(k, old_ps);

            PackState ps = new PackState();
            ps.state_type = StateType.PST_DICT;
            ps.out_data = new MemoryStream();

            encode_stack.Push(ps);

            old_ps._size++;

            return ERR_OK;
        }

        //	Write pack data as buffer
        public int beginWithList()
        {
            // Starts a new message; throws while any container is still open, so each message has
            // one root.
            if (encode_stack.Count > 0)
            {
                throw new Exception("Invalid Encoding status!");
            }

            // add internal pack state as LIST_ANONYMOUS
            PackState ps = new PackState();
            ps.state_type = StateType.PST_LIST;
            ps.out_data = new MemoryStream();

            encode_stack.Push(ps);
            return ERR_OK;
        }

        public int beginWithMap()
        {
            if (encode_stack.Count > 0)
            {
                throw new Exception("Invalid Encoding status!");
            }

            PackState ps = new PackState();
            ps.state_type = StateType.PST_DICT;
            ps.out_data = new MemoryStream();

            encode_stack.Push(ps);
            return ERR_OK;
        }

        /// <summary>
        /// Unlike the add methods, a mismatched or empty stack returns -1 instead of throwing.
        /// </summary>
        public int endList()
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_LIST)
            {
                return -ERR_FAIL;
            }

            PackState ps = encode_stack.Pop();// Get the top element.
            byte[] malloc_buffer = Utils.StreamToBytes(ps.out_data);// Malloc a temp buffer
            ps.out_data.Close();

            TinyTank tank = new TinyTank();
            tank.type = TT_LIST;
            // The body must be fully buffered by now because the header carries its byte length;
            // e.g. a list holding one int gets length 5 and count 1.
            tank.i_len = malloc_buffer.Length;
            tank._size = ps._size;
            byte[] temp = Utils.StructToBytes(tank);


            // The root goes straight to the IDataCtrl as two writes, header then body; endList
            // does not send a deferred heartbeat.
            if (encode_stack.Count < 1)
            {
                this.m_datactrl.WriteData(temp);
                this.m_datactrl.WriteData(malloc_buffer);
            }
            else
            {
                PackState ops = encode_stack.Peek();
                ops.out_data.Write(temp, 0, temp.Length);
                ops.out_data.Write(malloc_buffer, 0, malloc_buffer.Length);
            }

            return ERR_OK;
        }

        public int endMap()
        {
            if (encode_stack.Count < 1 || encode_stack.Peek().state_type != StateType.PST_DICT)
            {
                return -ERR_FAIL;
            }

            PackState ps = encode_stack.Pop();// Get the top element.
            byte[] malloc_buffer = Utils.StreamToBytes(ps.out_data);// Malloc a temp buffer
            ps.out_data.Close();

            TinyTank tank = new TinyTank();
            tank.type = TT_MAP;
            tank.i_len = malloc_buffer.Length;
            tank._size = ps._size;
            byte[] temp = Utils.StructToBytes(tank);

            if (encode_stack.Count == 0)
            {
                this.m_datactrl.WriteData(temp);
                this.m_datactrl.WriteData(malloc_buffer);
                // A heartbeat deferred by ticktok during this message goes out right after it;
                // _seq 0 means none is pending.
                if (this.m_thb._seq > 0)
                {
                    byte[] htemp = Utils.StructToBytes(m_thb);
                    this.m_datactrl.WriteData(htemp);
                    this.m_thb._seq = 0; // 发出，清除序
                }
            }
            else
            {
                PackState ops = encode_stack.Peek();
                ops.out_data.Write(temp, 0, temp.Length);
                ops.out_data.Write(malloc_buffer, 0, malloc_buffer.Length);
            }

            return ERR_OK;
        }
    }
}
