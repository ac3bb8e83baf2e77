namespace ComponentAce.Compression.Libs.zlib
{
    /// <summary>
    /// ADLER32 calculations for data streams.
    /// This Class is stateless and can be used concurrently.
    /// </summary>
    internal sealed class Adler32
    {

        /// <summary>
        /// largest prime smaller than 65536
        /// </summary>
        private const int BASE = 65521;

        /// <summary>
        /// NMAX is the largest n such that 255n(n+1)/2 + (n+1)(BASE-1) <= 2^32-1
        /// </summary>
        private const int NMAX = 5552;

        /// <summary>
        /// Update a running ADLER32 checksum with the bytes buf[0..len-1]
        /// and return the updated checksum.
        /// If buf is null, this function returns the required initial value for the
        /// checksum. 
        /// An Adler32 checksum is almost as reliable as a CRC32 but can be computed 
        /// much faster.
        /// Usage example:
        /// 
        /// int adler = adler32(0L, null, 0, 0);
        /// 
        /// while (read_buffer(buffer, length) != EOF) {
        ///   adler = adler32(adler, buffer, 0, length);
        /// }
        /// if (adler != original_adler) corrupt();
        /// </summary>
        /// 
        internal long adler32(long adler, byte[] buf, int index, int len)
        {
            if (buf == null) return 1L;

            long s1 = adler&0xffff;
            long s2 = (adler >> 16) & 0xffff;

            while (len > 0) 
            {
                int k = len < NMAX?len:NMAX;
                len-=k;
                while (k >= 16) 
                {
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    s1 += (buf[index++]&0xff); s2 += s1;
                    k-=16;
                }
                if (k != 0) 
                {
                    do 
                    {
                        s1+=(buf[index++]&0xff); s2+=s1;
                    } while ((--k)!=0);
                }
                s1%=BASE;
                s2%=BASE;
            }
            return (s2<<16)|s1;
        }
    }
}
