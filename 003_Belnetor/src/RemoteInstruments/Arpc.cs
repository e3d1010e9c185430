using System;

namespace RemoteInstruments
{
    public static class Arpc
    {
        /// <summary>
        /// A MinPacketLength of 5 matches the MessageField header bytes 0 to 4 that come before
        /// ArgBlock.
        /// </summary>
        public const int SendFrameSize = 7;
        public const int MinPacketLength = 5;
        public const int MessageIdSize = 2;
        public const int CrcSize = 2; //should be 2 for CRC16

        /// <summary>
        /// A separate WaitTimeout of 3000 ms sits beside this default of 2000 ms.
        /// </summary>
        public const int DefaultTimeout = 2000; //in ms
        public const int WaitTimeout = 3000; // in ms
        public const int CommandSize = 64; //in bytes
        public const int ReplySize = 64;   //in bytes

        /// <summary>
        /// Milliseconds to wait for things to settle.
        /// </summary>
        public const int SettlingTime = 200; //in ms

        /// <summary>
        /// Packet type codes carried in the Type byte at MessageField.Type.
        /// </summary>
        public enum PacketType
        {
            Sync = 0x00,
            Command = 0x01,
            DataCommand = 0x02,
            Nack = 0x03,
            AutoReply = 0x04,
            Reply = 0x05,
            // A command's data reply acknowledges it.
            Acknowledge = AutoReply,
            // Status bits in the top of the Type byte (see ServerStatus): Exception alone is a fault.
            Suspended = 0x80,
            ExceptionMask = 0xC0
        };

        /// <summary>
        /// These values are byte offsets within a message, with arguments starting at offset 5.
        /// </summary>
        public enum MessageField
        {
            Length = 0,
            Counter = 1,
            Type = 2,
            FunctionIndex = 3,
            RetVal = 4,
            ArgBlock = 5
        }


        /// <summary>
        /// Bit flags, 0x40 and 0x80, so they can be combined in a single status byte.
        /// </summary>
        public enum ServerStatus
        {
            Exception = 0x40,
            WakeUp = 0x80
        };

        /// <summary>
        /// A metadata for a script class.
        /// 
        /// Target, base and sub class should have one File metadata.
        /// </summary>
        public class FileAttribute : Attribute
        {
            public string FileName;

            public FileAttribute(string fileName)
            {
                this.FileName = fileName;
            }
        }

        /// <summary>
        /// A metadata for a script class.
        /// 
        /// A base class should have one Base metadata.
        /// </summary>
        public class BaseAttribute : Attribute
        {
            public BaseAttribute()
            {
            }
        }

        /// <summary>
        /// IncludeFileName stays null when the parameterless constructor is used.
        /// </summary>
        public class SubAttribute : Attribute
        {
            public string IncludeFileName;

            public SubAttribute()
            {
            }

            public SubAttribute(string includeName)
            {
                this.IncludeFileName = includeName;
            }
        }

        /// <summary>
        /// Attribute that holds an integer index.
        /// </summary>
        public class IndexAttribute : Attribute
        {
            public int Index;

            public IndexAttribute(int index)
            {
                this.Index = index;
            }
        }

        /// <summary>
        /// A metadata for a script class.
        /// 
        /// A callback function should have one Callback metadata.
        /// </summary>
        public class CallbackAttribute : Attribute
        {
            public CallbackAttribute()
            {
            }
        }

        /// <summary>
        /// Attribute that holds a timeout value.
        /// </summary>
        public class TimeoutAttribute : Attribute
        {
            public int Timeout;

            public TimeoutAttribute(int timeout)
            {
                this.Timeout = timeout;
            }
        }

        /// <summary>
        /// A metadata for a script class.
        /// 
        /// A callback function should have one Frozen metadata.
        /// </summary>
        public class FrozenAttribute : Attribute
        {
            public FrozenAttribute()
            {
            }
        }

        /// <summary>
        /// A metadata for a script class.
        /// 
        /// Base or sub class may have an Address metadata at most.
        /// </summary>
        public class AddressAttribute : Attribute
        {
            public AddressAttribute()
            {
            }
        }

        /// <summary>
        /// A metadata for a script class.
        /// 
        /// Base or sub class may have a Privileged metadata at most.
        /// </summary>
        public class PrivilegedAttribute : Attribute
        {
            public PrivilegedAttribute()
            {
            }
        }
    }    
}
