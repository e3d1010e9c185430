/*
 * Encodes one assay instruction at a time into a byte list. Each Set method clears the list and
 * writes an opcode, the call and jump forms add their fixed fields, and AddArgument appends
 * operands little-endian. Bytes hands the list to Assay, which sends it to the analyser after each
 * instruction.
 */
using System.Collections.Generic;

namespace Belnetor.GenomEraCDX
{
    public class AssayInstruction
    {
        readonly List<byte> m_instruction = new List<byte>();

        /// <summary>
        /// Little-endian, low byte first.
        /// </summary>
        void AddUshort(ushort data)
        {
            m_instruction.Add((byte)(data & 0xFF));
            m_instruction.Add((byte)(data >> 8));
        }

        /// <summary>
        /// Low half, then high half, so 0x12345678 becomes the bytes 78 56 34 12.
        /// </summary>
        void AddUint(uint data)
        {
            AddUshort((ushort)(data & 0xFFFF));
            AddUshort((ushort)(data >> 16));
        }

        /// <summary>
        /// Layout: opcode, four-byte address, return-size byte, argument-count byte; the arguments
        /// follow through AddArgument.
        /// </summary>
        public void SetCall(uint address, AssayRetSize retSize, byte argCount)
        {
            m_instruction.Clear();
            m_instruction.Add((byte)AssayOpCode.Call);

            AddUint(address);

            m_instruction.Add((byte)retSize);
            m_instruction.Add(argCount);
        }

        /// <summary>
        /// An immediate is a type byte, a size byte, then the value. Sizes other than 1 or 2 write
        /// four value bytes, and values wider than the chosen size are cut to it.
        /// </summary>
        public void AddArgument(byte argSize, uint value)
        {
            m_instruction.Add((byte)AssayArgType.Immediate);
            m_instruction.Add(argSize);

            switch (argSize)
            {
                case 1:
                    m_instruction.Add((byte)value);
                    break;
                case 2:
                    AddUshort((ushort)value);
                    break;
                default:
                    AddUint(value);
                    break;
            }
        }

        /// <summary>
        /// A register operand is its single id byte, with no type or size prefix.
        /// </summary>
        public void AddArgument(AssayRegister regId)
        {
            m_instruction.Add((byte)regId);
        }

        public void SetMove()
        {
            m_instruction.Clear();
            m_instruction.Add((byte)AssayOpCode.Move);
        }

        public void SetAdd()
        {
            m_instruction.Clear();
            m_instruction.Add((byte)AssayOpCode.Add);
        }

        public void SetSub()
        {
            m_instruction.Clear();
            m_instruction.Add((byte)AssayOpCode.Sub);
        }

        /// <summary>
        /// The destination is always a two-byte immediate, so every constant-target Jump and
        /// JumpTrue has the same length and can be replaced in place.
        /// </summary>
        public void SetJump(ushort dest)
        {
            m_instruction.Clear();
            m_instruction.Add((byte)AssayOpCode.Jump);
            AddArgument(2, dest);
        }

        public void SetJump(AssayRegister regId)
        {
            m_instruction.Clear();
            m_instruction.Add((byte)AssayOpCode.Jump);
            AddArgument(regId);
        }

        public void SetJumpTrue(ushort dest)
        {
            m_instruction.Clear();
            m_instruction.Add((byte)AssayOpCode.JumpTrue);
            AddArgument(2, dest);
        }

        public void SetExit()
        {
            m_instruction.Clear();
            m_instruction.Add((byte)AssayOpCode.Exit);
        }

        public void SetLess()
        {
            m_instruction.Clear();
            m_instruction.Add((byte)AssayOpCode.Less);
        }

        public void SetEqual()
        {
            m_instruction.Clear();
            m_instruction.Add((byte)AssayOpCode.Equal);
        }

        public void SetNotEqual()
        {
            m_instruction.Clear();
            m_instruction.Add((byte)AssayOpCode.NotEqual);
        }

        /// <summary>
        /// Returns the live list rather than a copy, so the next Set call clears the list an
        /// earlier caller received.
        /// </summary>
        public List<byte> Bytes { get { return this.m_instruction; } }
    }
}
