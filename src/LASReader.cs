using System.IO;

namespace LiDARAspect
{
    /// <summary>
    /// Reads an ASPRS LAS file (public header block of LAS 1.0 to 1.4, point data formats 0 to 5).
    /// </summary>
    public class LASReader
    {
        public LASHeader header;
        private readonly BinaryReader reader;

        public LASReader(string path)
        {
            // The whole file is read into memory, so the file is closed after construction and
            // records can be reached by moving Position.
            reader = new BinaryReader(new MemoryStream(File.ReadAllBytes(path)));
            header = new LASHeader(reader);
        }

        /// <summary>
        /// Point record n, counted from 0.
        /// </summary>
        public LASPointRecord GetPointN(uint n)
        {
            // The long cast keeps the product from wrapping as uint: 200,000,000 records of 28
            // bytes need 5,600,000,000, past uint's 4,294,967,295.
            reader.BaseStream.Position = header.OffsetToPointData + (long)n * header.PointDataRecordLength;
            return new LASPointRecord(reader, header);
        }
    }

    public class LASHeader
    {
        public uint OffsetToPointData;
        public byte PointDataFormat;
        public ushort PointDataRecordLength;
        public uint NumberOfPointRecords;
        public double XScale, YScale, ZScale;
        public double XOffset, YOffset, ZOffset;

        public LASHeader(BinaryReader reader)
        {
            reader.BaseStream.Position = 0;
            if (new string(reader.ReadChars(4)) != "LASF") throw new InvalidDataException("Not a LAS file.");
            // Byte 96 holds the offset to point data. The variable length record count, format,
            // record length and point count follow at 100, 104, 105 and 107.
            reader.BaseStream.Position = 96;
            OffsetToPointData = reader.ReadUInt32();
            reader.ReadUInt32(); // number of variable length records
            PointDataFormat = reader.ReadByte();
            PointDataRecordLength = reader.ReadUInt16();
            NumberOfPointRecords = reader.ReadUInt32();
            // Skips the five points-by-return counts (bytes 111 to 130) to the X, Y and Z scale
            // factors at 131. The offsets follow at 155.
            reader.BaseStream.Position = 131;
            XScale = reader.ReadDouble();
            YScale = reader.ReadDouble();
            ZScale = reader.ReadDouble();
            XOffset = reader.ReadDouble();
            YOffset = reader.ReadDouble();
            ZOffset = reader.ReadDouble();
        }
    }

    public class LASPointRecord
    {
        private readonly LASHeader header;
        private readonly int x, y, z;
        private readonly sbyte scanAngleRank;
        private readonly double gpsTime;

        public LASPointRecord(BinaryReader reader, LASHeader header)
        {
            this.header = header;
            x = reader.ReadInt32();
            y = reader.ReadInt32();
            z = reader.ReadInt32();
            reader.ReadBytes(4); // intensity, return bits, classification
            scanAngleRank = reader.ReadSByte();
            reader.ReadBytes(3); // user data, point source ID
            int format = header.PointDataFormat;
            // Formats 1, 3, 4 and 5 carry GPS time right after the 20 core bytes. Format 2 adds
            // only colour, so its time stays 0.
            if (format == 1 || format >= 3) gpsTime = reader.ReadDouble();
        }

        /// <summary>
        /// Stored integers are scaled: with scale 0.01 and offset 1000, x = 12345 gives 1123.45.
        /// </summary>
        public double GetX() { return x * header.XScale + header.XOffset; }
        public double GetY() { return y * header.YScale + header.YOffset; }
        public double GetZ() { return z * header.ZScale + header.ZOffset; }
        public double GetGPSTime() { return gpsTime; }
        public sbyte GetScanAngle() { return scanAngleRank; }
    }
}
