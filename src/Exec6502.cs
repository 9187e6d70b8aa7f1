/*
 * Interprets 6502 machine code from a ROM read through NesRomReader. The only memory is 2 KB of
 * mirrored RAM and four switchable 8 KB ROM windows. A 256-entry table, filled per instance by
 * Init, pairs each opcode with an addressing-mode method that computes an operand address and an
 * operation method that consumes it. Execute and ExecuteDebug fetch from r_PC, which the caller
 * must point at 0x8000 or above, and stop when the budget in cyclesRemaining runs out, when an
 * undefined opcode zeroes it, or when control leaves ROM. Every Read8 and Write8 spends one unit
 * of that budget. The flag fields keep raw results that later branches test.
 */
using System;
using System.Linq;
using System.Text;

namespace CSMW_Editor
{
    //Emulates mapper_4 and a very simplified NES.
    class Exec6502
    {
        /// <summary>
        /// Source of ROM bytes; Read8 passes it a bank-based offset for every read at 0x8000 and
        /// above.
        /// </summary>
        public NesRomReader reader;
        /// <summary>
        /// Each instance fills its own table, because DefCode binds delegates to the instance that
        /// calls Init.
        /// </summary>
        private InstructionSet[] opcode = new InstructionSet[256];
        /// <summary>
        /// Returns an address: the effective memory address, or, for immediate and branch forms,
        /// the address of the operand bytes themselves. One operation body can therefore serve
        /// every mode by reading through it.
        /// </summary>
        private delegate int DelAddrmode();
        /// <summary>
        /// Receives the address from the mode delegate; operations paired with implied mode get 0
        /// and ignore it.
        /// </summary>
        private delegate void DelOpcode(int i);

        /// <summary>
        /// One dispatch entry; the ExecuteDebug trace prints its name.
        /// </summary>
        private struct InstructionSet
        {
            public DelAddrmode CallAddrmode;
            public DelOpcode CallOpcode;
            public string name;
            public InstructionSet(string name, DelAddrmode CallAddrmode, DelOpcode CallOpcode)
            {
                this.CallAddrmode = CallAddrmode;
                this.CallOpcode = CallOpcode;
                this.name = name;
            }
        }
        /// <summary>
        /// Registers are public so the caller can seed A, X, Y and r_PC before a run; of these,
        /// Execute sets only r_S.
        /// </summary>
        public byte r_A;
        public byte r_X;
        public byte r_Y;
        public int r_PC;
        /// <summary>
        /// Holds a full RAM address, not an 8-bit offset: each run starts it at 511 (0x1FF) and
        /// pushes count down from there.
        /// </summary>
        public int r_S;
        /// <summary>
        /// Flags hold the last raw result rather than bits. N counts as set when bit 7 of f_n is
        /// set, Z counts as set when the low byte of f_z is zero, and C is bit 0 of f_c.
        /// </summary>
        public int f_n;
        public int f_z;
        public int f_c;
        private int f_nz { set { f_n = value; f_z = value; } }
        /// <summary>
        /// Bit 8 of the unmasked result becomes the carry. For 0xF0 + 0x20 = 0x110, f_c becomes 1,
        /// and the low byte 0x10 leaves Z clear.
        /// </summary>
        private int f_nzc { set { f_n = value; f_z = value; f_c = value >> 8; } }
        /// <summary>
        /// A budget of memory accesses, not true 6502 timing: Read8, Write8, implied mode and taken
        /// branches each subtract one, and op___ERROR zeroes it to stop a run.
        /// </summary>
        private int cyclesRemaining;
        /// <summary>
        /// JSR/RTS nesting depth that sets the trace indent; ExecuteDebug resets it, Execute does
        /// not.
        /// </summary>
        private int callCount;

        private void Init()
        {
            // Every opcode not defined below keeps the ??? entry, whose operation ends the run;
            // without this pass the entries would hold null delegates.
            for (int i = 0; i < opcode.Length; i++)
                opcode[i] = new InstructionSet("???", addr_none, op___ERROR);
            string s;
            
            s = "ADC";
            DefCode(97, s, addr__dp_x, op___ADC);
            DefCode(101, s, addr_dp, op___ADC);
            DefCode(105, s, addr_const_one, op___ADC);
            DefCode(109, s, addr_addr, op___ADC);
            DefCode(113, s, addr__dp_y, op___ADC);
            DefCode(117, s, addr_dp_x, op___ADC);
            DefCode(121, s, addr_addr_y, op___ADC);
            DefCode(125, s, addr_addr_x, op___ADC);

            s = "AND";
            DefCode(33, s, addr__dp_x, op___AND);
            DefCode(37, s, addr_dp, op___AND);
            DefCode(41, s, addr_const_one, op___AND);
            DefCode(45, s, addr_addr, op___AND);
            DefCode(49, s, addr__dp_y, op___AND);
            DefCode(53, s, addr_dp_x, op___AND);
            DefCode(57, s, addr_addr_y, op___AND);
            DefCode(61, s, addr_addr_x, op___AND);

            s = "ASL";
            DefCode(6, s, addr_dp, op___ASL);
            // Accumulator forms of shifts and rotates use implied mode with separate operations
            // that act on r_A instead of memory.
            DefCode(10, s, addr_none, op___SLA);
            DefCode(14, s, addr_addr, op___ASL);
            DefCode(22, s, addr_dp_x, op___ASL);
            DefCode(30, s, addr_addr_x, op___ASL);

            s = "BCC";
            // Branches use the one-byte immediate mode. The operation reads the signed offset at
            // that address and adds it to r_PC, which already points past it.
            DefCode(144, s, addr_const_one, op___BCC);

            s = "BCS";
            DefCode(176, s, addr_const_one, op___BCS);

            s = "BEQ";
            DefCode(240, s, addr_const_one, op___BEQ);

            s = "BIT";
            DefCode(36, s, addr_dp, op___BIT);
            DefCode(44, s, addr_addr, op___BIT);

            s = "BMI";
            DefCode(48, s, addr_const_one, op___BMI);

            s = "BNE";
            DefCode(208, s, addr_const_one, op___BNE);

            s = "BPL";
            DefCode(16, s, addr_const_one, op___BPL);

            s = "CLC";
            DefCode(24, s, addr_none, op___CLC);

            s = "CLD";
            DefCode(216, s, addr_none, op___CLD);

            s = "CLI";
            DefCode(88, s, addr_none, op___CLI);

            s = "CLV";
            DefCode(184, s, addr_none, op___CLV);

            s = "CMP";
            DefCode(193, s, addr__dp_x, op___CMP);
            DefCode(197, s, addr_dp, op___CMP);
            DefCode(201, s, addr_const_one, op___CMP);
            DefCode(205, s, addr_addr, op___CMP);
            DefCode(209, s, addr__dp_y, op___CMP);
            DefCode(213, s, addr_dp_x, op___CMP);
            DefCode(217, s, addr_addr_y, op___CMP);
            DefCode(221, s, addr_addr_x, op___CMP);

            s = "CPX";
            DefCode(224, s, addr_const_one, op___CPX);
            DefCode(228, s, addr_dp, op___CPX);
            DefCode(236, s, addr_addr, op___CPX);

            s = "CPY";
            DefCode(192, s, addr_const_one, op___CPY);
            DefCode(196, s, addr_dp, op___CPY);
            DefCode(204, s, addr_addr, op___CPY);

            s = "DEC";
            DefCode(198, s, addr_dp, op___DEM);
            DefCode(206, s, addr_addr, op___DEM);
            DefCode(214, s, addr_dp_x, op___DEM);
            DefCode(222, s, addr_addr_x, op___DEM);

            s = "DEX";
            DefCode(202, s, addr_none, op___DEX);

            s = "DEY";
            DefCode(136, s, addr_none, op___DEY);

            s = "EOR";
            DefCode(65, s, addr__dp_x, op___EOR);
            DefCode(69, s, addr_dp, op___EOR);
            DefCode(73, s, addr_const_one, op___EOR);
            DefCode(77, s, addr_addr, op___EOR);
            DefCode(81, s, addr__dp_y, op___EOR);
            DefCode(85, s, addr_dp_x, op___EOR);
            DefCode(89, s, addr_addr_y, op___EOR);
            DefCode(93, s, addr_addr_x, op___EOR);

            s = "INC";
            DefCode(230, s, addr_dp, op___INM);
            DefCode(238, s, addr_addr, op___INM);
            DefCode(246, s, addr_dp_x, op___INM);
            DefCode(254, s, addr_addr_x, op___INM);

            s = "INX";
            DefCode(232, s, addr_none, op___INX);

            s = "INY";
            DefCode(200, s, addr_none, op___INY);

            s = "JMP";
            // JMP and JSR receive the operand's address and read the target word from it. For
            // indirect JMP, addr_addr_j returns the pointer instead, so the same read yields the
            // pointer's target.
            DefCode(76, s, addr_const_two, op___JMP);
            DefCode(108, s, addr_addr_j, op___JMP);

            s = "JSR";
            DefCode(32, s, addr_const_two, op___JSR);

            s = "LDA";
            DefCode(161, s, addr__dp_x, op___LDA);
            DefCode(165, s, addr_dp, op___LDA);
            DefCode(169, s, addr_const_one, op___LDA);
            DefCode(173, s, addr_addr, op___LDA);
            DefCode(177, s, addr__dp_y, op___LDA);
            DefCode(181, s, addr_dp_x, op___LDA);
            DefCode(185, s, addr_addr_y, op___LDA);
            DefCode(189, s, addr_addr_x, op___LDA);

            s = "LDX";
            DefCode(162, s, addr_const_one, op___LDX);
            DefCode(166, s, addr_dp, op___LDX);
            DefCode(174, s, addr_addr, op___LDX);
            DefCode(182, s, addr_dp_y, op___LDX);
            DefCode(190, s, addr_addr_y, op___LDX);

            s = "LDY";
            DefCode(160, s, addr_const_one, op___LDY);
            DefCode(164, s, addr_dp, op___LDY);
            DefCode(172, s, addr_addr, op___LDY);
            DefCode(180, s, addr_dp_x, op___LDY);
            DefCode(188, s, addr_addr_x, op___LDY);

            s = "LSR";
            DefCode(70, s, addr_dp, op___LSR);
            DefCode(74, s, addr_none, op___SRA);
            DefCode(78, s, addr_addr, op___LSR);
            DefCode(86, s, addr_dp_x, op___LSR);
            DefCode(94, s, addr_addr_x, op___LSR);

            s = "NOP";
            DefCode(234, s, addr_none, op___NOP);

            s = "ORA";
            DefCode(1, s, addr__dp_x, op___ORA);
            DefCode(5, s, addr_dp, op___ORA);
            DefCode(9, s, addr_const_one, op___ORA);
            DefCode(13, s, addr_addr, op___ORA);
            DefCode(17, s, addr__dp_y, op___ORA);
            DefCode(21, s, addr_dp_x, op___ORA);
            DefCode(25, s, addr_addr_y, op___ORA);
            DefCode(29, s, addr_addr_x, op___ORA);

            s = "PHA";
            DefCode(72, s, addr_none, op___PHA);

            s = "PLA";
            DefCode(104, s, addr_none, op___PLA);

            s = "ROL";
            DefCode(38, s, addr_dp, op___ROL);
            DefCode(42, s, addr_none, op___RLA);
            DefCode(46, s, addr_addr, op___ROL);
            DefCode(54, s, addr_dp_x, op___ROL);
            DefCode(62, s, addr_addr_x, op___ROL);

            s = "ROR";
            DefCode(102, s, addr_dp, op___ROR);
            DefCode(106, s, addr_none, op___RRA);
            DefCode(110, s, addr_addr, op___ROR);
            DefCode(118, s, addr_dp_x, op___ROR);
            DefCode(126, s, addr_addr_x, op___ROR);

            s = "RTS";
            DefCode(96, s, addr_none, op___RTS);

            s = "SBC";
            DefCode(225, s, addr__dp_x, op___SBC);
            DefCode(229, s, addr_dp, op___SBC);
            DefCode(233, s, addr_const_one, op___SBC);
            DefCode(237, s, addr_addr, op___SBC);
            DefCode(241, s, addr__dp_y, op___SBC);
            DefCode(245, s, addr_dp_x, op___SBC);
            DefCode(249, s, addr_addr_y, op___SBC);
            DefCode(253, s, addr_addr_x, op___SBC);

            s = "SEC";
            DefCode(56, s, addr_none, op___SEC);

            s = "SED";
            DefCode(248, s, addr_none, op___SED);

            s = "SEI";
            DefCode(120, s, addr_none, op___SEI);

            s = "STA";
            DefCode(129, s, addr__dp_x, op___STA);
            DefCode(133, s, addr_dp, op___STA);
            DefCode(141, s, addr_addr, op___STA);
            DefCode(145, s, addr__dp_y, op___STA);
            DefCode(149, s, addr_dp_x, op___STA);
            DefCode(153, s, addr_addr_y, op___STA);
            DefCode(157, s, addr_addr_x, op___STA);

            s = "STX";
            DefCode(134, s, addr_dp, op___STX);
            DefCode(142, s, addr_addr, op___STX);
            DefCode(150, s, addr_dp_y, op___STX);

            s = "STY";
            DefCode(132, s, addr_dp, op___STY);
            DefCode(140, s, addr_addr, op___STY);
            DefCode(148, s, addr_dp_x, op___STY);

            s = "TAX";
            DefCode(170, s, addr_none, op___TAX);

            s = "TAY";
            DefCode(168, s, addr_none, op___TAY);

            s = "TXA";
            DefCode(138, s, addr_none, op___TXA);

            s = "TYA";
            DefCode(152, s, addr_none, op___TYA);

        }

        /// <summary>
        /// Overwrites any earlier entry at that index, so a later definition wins.
        /// </summary>
        void DefCode(int index, string name, DelAddrmode CallAddrmode, DelOpcode CallOpcode)
        {
            opcode[index] = new InstructionSet(name, CallAddrmode, CallOpcode);
        }

        /// <summary>
        /// 2 KB mirrored across 0x0000–0x1FFF; it also holds the stack near 0x1FF.
        /// </summary>
        public byte[] ram = new byte[2048];
        /// <summary>
        /// Bank number for each 8 KB ROM window at 0x8000, 0xA000, 0xC000 and 0xE000; writes to
        /// 0x8000–0x8FFF store into it.
        /// </summary>
        public byte[] romBank = new byte[4];
        public byte[] chrBank = new byte[8];

        /// <summary>
        /// Init must run before any execution, because dispatch would otherwise call null
        /// delegates.
        /// </summary>
        public Exec6502(NesRomReader reader)
        {
            this.reader = reader;
            Init();
            ResetMemory();
        }

        /// <summary>
        /// Zeroes RAM, then stores 0xF8 into the first byte of each 4-byte group in 0x200–0x2FF, 64
        /// bytes in all. Execute does not call this, so RAM contents carry over between runs.
        /// </summary>
        public void ResetMemory()
        {
            for (int i = 0; i < ram.Length; i++)
                ram[i] = 0;
            for (int i = 0; i < 256; i += 4)
                ram[512 + i] = 0xF8;
        }

        /// <summary>
        /// Returns true when r_PC ends at 0x2000, which is where a top-level RTS lands: it pulls
        /// the seeded 0x1FFF and adds 1. Because 0x2000 is below 0x8000, that also stops the loop.
        /// Running out of budget, an undefined opcode, or a jump elsewhere below 0x8000 yields
        /// false.
        /// </summary>
        public bool Execute(int cycles)
        {
            this.cyclesRemaining = cycles;
            // The stack restarts on each call, and the two pushes below are charged against the
            // budget just set.
            this.r_S = 511;
            Push16(0x1FFF);//Give a valid return address.
            while( cyclesRemaining > 0 && r_PC >= 0x8000 ) {
                byte i = (byte)Read8(r_PC++);
                // The mode runs first and advances r_PC past the operands, so the operation sees
                // r_PC at the next instruction; JSR pushes from it and branches add to it.
                opcode[i].CallOpcode(opcode[i].CallAddrmode());
            }
            return r_PC == 0x2000;
        }

        /// <summary>
        /// Runs like Execute but returns a text trace instead of a result. Each line gives the
        /// instruction's address, raw bytes, mnemonic, operand, and A/X/Y after it executes. A hex
        /// dump of all RAM follows the lines.
        /// </summary>
        public string ExecuteDebug(int cycles)
        {
            this.cyclesRemaining = cycles;
            this.callCount = 0;
            this.r_S = 511;
            Push16(0x1FFF);//Give a valid return address.
            StringBuilder sb = new StringBuilder();
            while (cyclesRemaining > 0 && r_PC >= 0x8000)
            {
                int instructionAddr = r_PC;
                byte i = (byte)Read8(r_PC++);
                InstructionSet pair = opcode[i];
                int addr = pair.CallAddrmode();
                // p1 is r_PC after the operands and p2 is r_PC after the operation; they differ
                // when the operation moved r_PC, as jumps, calls, returns and taken branches do.
                int p1 = r_PC;
                pair.CallOpcode(addr);
                int p2 = r_PC;
                // The trace's own reads below are not charged, so the run matches Execute.
                int cyclesSave = cyclesRemaining;
                // The final RTS to the seeded address drops the depth to -1, so negative depths
                // print with no indent.
                if( callCount >= 0)
                    sb.Append(' ', callCount);
                sb.Append(instructionAddr.ToString("x4"));
                sb.Append(": ");
                // Operand byte count from how far the mode advanced r_PC: 0 for implied, 1 for d
                // or #i, 2 for absolute forms. The loop prints the opcode plus that many bytes and
                // pads each missing one with three spaces so columns align.
                int nChars = p1 - instructionAddr - 1;
                for (int j = 0; j < 3; j++)
                {
                    if (nChars >= j)
                    {
                        sb.Append(Read8(instructionAddr + j).ToString("x2"));
                        sb.Append(' ');
                    }
                    else
                    {
                        sb.Append(' ', 3);
                    }
                }
                int cLeftSave = sb.Length;
                sb.Append(pair.name);
                sb.Append(' ');
                // The operand format is chosen by comparing the entry's mode delegate with each
                // mode method. addr_addr and addr_addr_j share a body but are distinct methods, so
                // indirect JMP still gets parentheses. Implied mode matches nothing and prints no
                // operand.
                if (pair.CallAddrmode == addr__dp_x)
                    sb.Append(string.Format("(${0},X)", Read8(instructionAddr + 1).ToString("x2")));
                else if (pair.CallAddrmode == addr_dp)
                    sb.Append(string.Format("${0}", Read8(instructionAddr + 1).ToString("x2")));
                else if (pair.CallAddrmode == addr_const_one)
                    sb.Append(string.Format("#{0}", Read8(instructionAddr + 1).ToString("x2")));
                else if (pair.CallAddrmode == addr_const_two)
                    sb.Append(string.Format("#{0}", Read16(instructionAddr + 1).ToString("x4")));
                else if (pair.CallAddrmode == addr_addr)
                    sb.Append(string.Format("${0}", Read16(instructionAddr + 1).ToString("x4")));
                else if (pair.CallAddrmode == addr_addr_j)
                    sb.Append(string.Format("(${0})", Read16(instructionAddr + 1).ToString("x4")));
                else if (pair.CallAddrmode == addr__dp_y)
                    sb.Append(string.Format("(${0}),Y", Read8(instructionAddr + 1).ToString("x2")));
                else if (pair.CallAddrmode == addr_dp_x)
                    sb.Append(string.Format("${0},X", Read8(instructionAddr + 1).ToString("x2")));
                else if (pair.CallAddrmode == addr_dp_y)
                    sb.Append(string.Format("${0},Y", Read8(instructionAddr + 1).ToString("x2")));                
                else if (pair.CallAddrmode == addr_addr_y)
                    sb.Append(string.Format("${0},Y", Read16(instructionAddr + 1).ToString("x4")));
                else if (pair.CallAddrmode == addr_addr_x)
                    sb.Append(string.Format("${0},X", Read16(instructionAddr + 1).ToString("x4")));
                // Pads mnemonic and operand to 16 columns. The widest text, such as "JMP ($1234)",
                // is 11 characters, so the count stays positive.
                sb.Append(' ', cLeftSave + 16 - sb.Length);
                sb.Append("A=");
                sb.Append(r_A.ToString("x2"));
                sb.Append(' ');
                sb.Append("X=");
                sb.Append(r_X.ToString("x2"));
                sb.Append(' ');
                sb.Append("Y=");
                sb.Append(r_Y.ToString("x2"));
                sb.Append(' ');
                sb.Append(Environment.NewLine);

                // A blank line after each control transfer splits the trace into straight-line
                // runs.
                if (p1 != p2)
                    sb.Append(Environment.NewLine);                
                cyclesRemaining = cyclesSave;
            }
            // Dumps RAM sixteen bytes per line, each line prefixed by its hex offset, with an
            // extra space before every group of four.
            for (int i = 0; i < ram.Length; i++)
            {
                if (i % 16 == 0) {                    
                    sb.Append(Environment.NewLine);
                    sb.Append(i.ToString("x4"));
                    sb.Append(':');
                }
                if( 0 == (i % 4))
                    sb.Append(' ');
                sb.Append(' ');
                sb.Append(ram[i].ToString("x2"));                
            }
            
            return sb.ToString();
        }


        /// <summary>
        /// RAM mirrors every 0x800, so 0x0805 reads ram[5]; reads from 0x2000–0x7FFF give 0.
        /// </summary>
        public int Read8(int addr)
        {
            cyclesRemaining--;
            //Memory layout.
            //0x0000 - 0x2000 RAM
            //0x2000 - 0x8000 nothing used by JuMP
            //0x8000 - 0xC000 ROM 
            //0xC000 - 0xE000 ROM
            //0xE000 - 0x10000 ROM            
            if (addr < 0x2000)
                return ram[addr & 0x7FF];
            else if( addr < 0x8000)
                return 0;
            // The window index comes from address bits 13–14, and the bank number is masked to
            // 0–63. For 0xC123 with romBank[2] = 5, the reader gets 5 * 8192 + 0x123 = 41251.
            return reader.Read8((romBank[(addr & 0x7000) >> 13] & 0x3F) * 8192 + (addr & 0x1FFF));
        }

        /// <summary>
        /// Little-endian: low byte at addr, high byte at addr+1, charging two accesses.
        /// </summary>
        public int Read16(int addr)
        {
            return Read8(addr++) | (Read8(addr++) << 8);
        }

        /// <summary>
        /// Charges one access even for writes that are dropped; stored values are truncated to a
        /// byte.
        /// </summary>
        public void Write8(int addr, int value)
        {
            cyclesRemaining--;
            if ( addr < 0x2000 )
                ram[addr & 0x7FF] = (byte)value;
            else if (addr < 0x8000)
                return;
            // RAM writes fall through to here but their top nibble is 0 or 1, so they skip the
            // bank store. In 0x8000–0x8FFF the low address byte indexes romBank, so writing 7 to
            // 0x8002 makes reads of 0xC000–0xDFFF come from bank 7. Other ROM writes are dropped.
            int i = addr & 0xF000;
            if (i == 0x8000)            
                romBank[addr & 0xFF] = (byte)value;            
        }

        /// <summary>
        /// Low byte first, matching Read16.
        /// </summary>
        public void Write16(int addr, int value)
        {
            Write8(addr++, (byte)value);
            Write8(addr++, (byte)(value >> 8));
        }
        
        #region Addressing modes
        /// <summary>
        /// Implied mode reads nothing but still costs one unit. The modes below advance r_PC past
        /// their operand bytes. Zero-page indexed forms wrap within 0x00–0xFF (d=0xF0 with X=0x20
        /// gives 0x10). Absolute indexed sums and the (d),Y sum are not wrapped.
        /// </summary>
        private int addr_none() { cyclesRemaining--; return 0; }
        /// <summary>(d,x)</summary>
        private int addr__dp_x() { return Read16((Read8(r_PC++) + r_X) & 0xFF); }
        /// <summary>d</summary>
        private int addr_dp() { return Read8(r_PC++); }
        /// <summary>#i byte operand</summary>
        private int addr_const_one() { return r_PC++; }
        /// <summary>#i word operand</summary>
        private int addr_const_two() { r_PC += 2; return r_PC - 2; }
        /// <summary>a</summary>
        private int addr_addr() { int i = Read16(r_PC); r_PC += 2; return i; }
        /// <summary>(a), a very special case</summary>
        private int addr_addr_j() { int i = Read16(r_PC); r_PC += 2; return i; }
        /// <summary>(d),y</summary>
        private int addr__dp_y() { return Read16(Read8(r_PC++)) + r_Y; }
        /// <summary>d,x</summary>
        private int addr_dp_x() { return ((Read8(r_PC++) + r_X) & 0xFF); }
        /// <summary>d,y</summary>
        private int addr_dp_y() { return ((Read8(r_PC++) + r_Y) & 0xFF); }
        /// <summary>a,y</summary>
        private int addr_addr_y() { int i = Read16(r_PC) + r_Y; r_PC += 2; return i; }
        /// <summary>a,x</summary>
        private int addr_addr_x() { int i = Read16(r_PC) + r_X; r_PC += 2; return i; }
        /// <summary>Push 8-bit</summary>
        private void Push8(int value) { Write8(r_S--, value); }
        /// <summary>Push 16-bit</summary>
        private void Push16(int value) { Write8(r_S--, value >> 8); Write8(r_S--, value); }
        /// <summary>Pull 8-bit</summary>
        private int Pull8() { return (Read8(++r_S)); }
        /// <summary>Pull 16-bit</summary>
        private int Pull16() { return (Read8(++r_S) | (Read8(++r_S) << 8)); }
        #endregion

        /// <summary>
        /// Carry in comes from bit 0 of f_c, and bit 8 of the sum becomes carry out; the class
        /// keeps no overflow flag.
        /// </summary>
        void op___ADC(int i) { i = Read8(i); i = i + r_A + (f_c & 1); f_nzc = i; r_A = (byte)i; }
        void op___AND(int i) { i = Read8(i); i = i & r_A; f_nz = i; r_A = (byte)i; }
        /// <summary>
        /// ASL A: A=0x81 shifts to 0x102, leaving A=0x02 and carry 1.
        /// </summary>
        void op___SLA(int i) { i = r_A << 1; r_A = (byte)i; f_nzc = i; }
        /// <summary>
        /// The unmasked v keeps bit 8 for the carry; Write8 stores only its low byte.
        /// </summary>
        void op___ASL(int i) { int v = Read8(i); v = v << 1; Write8(i, v); f_nzc = v; }
        /// <summary>
        /// N comes from the memory byte itself and Z from A AND memory.
        /// </summary>
        void op___BIT(int i) { i = Read8(i); f_n = i; i = r_A & i; f_z = i; }
        /// <summary>
        /// A taken branch costs one extra unit. The offset is signed, so 0xFE lands back on the
        /// branch instruction itself.
        /// </summary>
        void op___BCC(int i) { i = Read8(i); if ((f_c & 1) == 0) { r_PC += (sbyte)i; cyclesRemaining--; } }
        void op___BCS(int i) { i = Read8(i); if ((f_c & 1) != 0) { r_PC += (sbyte)i; cyclesRemaining--; } }
        /// <summary>
        /// BNE and BEQ test the low byte of the stored result.
        /// </summary>
        void op___BNE(int i) { i = Read8(i); if ((f_z & 0xFF) != 0) { r_PC += (sbyte)i; cyclesRemaining--; } }
        void op___BEQ(int i) { i = Read8(i); if ((f_z & 0xFF) == 0) { r_PC += (sbyte)i; cyclesRemaining--; } }
        void op___BPL(int i) { i = Read8(i); if ((f_n & 0x80) == 0) { r_PC += (sbyte)i; cyclesRemaining--; } } 
        void op___BMI(int i) { i = Read8(i); if ((f_n & 0x80) != 0) { r_PC += (sbyte)i; cyclesRemaining--; } } 
        void op___CLC(int i) { f_c = 0; } //CLear Carry
        /// <summary>
        /// Decimal, interrupt and overflow state are not modeled, so these instructions cost only
        /// their implied-mode unit.
        /// </summary>
        void op___CLD(int i) { } //CLear Decimal
        void op___CLI(int i) { } //CLear Interrupt
        void op___CLV(int i) { } //CLear oVerflow
        /// <summary>
        /// Subtracts as A + ~M + 1. A=5, M=3 gives 0x102: carry 1, Z clear. A=3, M=3 gives 0x100:
        /// carry 1, Z set. A=3, M=5 gives 254, leaving carry 0.
        /// </summary>
        void op___CMP(int i) { i = Read8(i); i = r_A + (i ^ 0xFF) + 1; f_nzc = i;  }
        void op___CPX(int i) { i = Read8(i); i = r_X + (i ^ 0xFF) + 1; f_nzc = i; }
        void op___CPY(int i) { i = Read8(i); i = r_Y + (i ^ 0xFF) + 1; f_nzc = i; }
        /// <summary>
        /// DEC memory; the mask wraps 0x00 to 0xFF.
        /// </summary>
        void op___DEM(int i) { int ii = Read8(i); ii = (ii-1)&0xFF; Write8(i, ii); f_nz = ii; }
        void op___DEX(int i) { r_X--; r_X &= 0xFF; f_nz = r_X;}
        void op___DEY(int i) { r_Y--; r_Y &= 0xFF; f_nz = r_Y;}
        void op___EOR(int i) { i = Read8(i); i = i ^ r_A; r_A = (byte)i; f_nz = i; }
        void op___INM(int i) { int ii = Read8(i); ii = (ii + 1) & 0xFF; Write8(i, ii); f_nz = ii; }
        void op___INX(int i) { r_X++; r_X &= 0xFF; f_nz = r_X; }
        void op___INY(int i) { r_Y++; r_Y &= 0xFF; f_nz = r_Y; }
        /// <summary>
        /// The address from the mode points at the target word.
        /// </summary>
        void op___JMP(int i) { r_PC = Read16(i); }
        /// <summary>
        /// Pushes the address of the call's last operand byte, because RTS adds 1 back; callCount
        /// feeds the trace indent.
        /// </summary>
        void op___JSR(int i) { Push16(r_PC-1); r_PC = Read16(i); callCount++; }
        void op___LDA(int i) { i = Read8(i); r_A = (byte)i; f_nz = i; }
        void op___LDX(int i) { i = Read8(i); r_X = (byte)i; f_nz = i; }
        void op___LDY(int i) { i = Read8(i); r_Y = (byte)i; f_nz = i; }
        /// <summary>
        /// LSR A moves the old bit 0 to bit 8 so that f_nzc turns it into carry. A=0x03 gives
        /// 0x101: A=0x01, carry 1, N clear.
        /// </summary>
        void op___SRA(int i) { i = r_A & 0xFF; i = ((i & 1) << 8) | (i >> 1); r_A = (byte)i; f_nzc = i; }
        void op___LSR(int i) { int ii = Read8(i); ii = ((ii & 1) << 8) | (ii >> 1); ii &= 0x1FF; Write8(i, ii); f_nzc = ii; }
        void op___NOP(int i) { }
        void op___ORA(int i) { i = Read8(i); i |= r_A; r_A = (byte)(i&0xFF); f_nz = i; }
        void op___PHA(int i) { Push8(r_A); }
        void op___PLA(int i) { r_A = (byte)Pull8(); f_nz = r_A; }
        /// <summary>
        /// ROL A: carry enters at bit 0, and the old bit 7 leaves through bit 8 into the carry.
        /// </summary>
        void op___RLA(int i) { i = (r_A << 1) + (f_c & 1); r_A = (byte)i; f_nzc = i; }
        void op___ROL(int i) { int ii = Read8(i); ii <<= 1; ii |= (f_c & 1); Write8(i, ii); f_nzc = ii; }
        /// <summary>
        /// ROR A in one word: A + (A&lt;&lt;9) + (C&lt;&lt;8), shifted right once, leaves the old
        /// bit 0 at bit 8 and C at bit 7. A=0x01 with C=1 gives 0x301 &gt;&gt; 1 = 0x180, so A=0x80
        /// and carry 1.
        /// </summary>
        void op___RRA(int i) { i = (r_A & 0xFF) + ((r_A) << 9) + ((f_c & 1) << 8); i >>= 1; i &= 0x1FF; r_A = (byte)i; f_nzc = i; }
        void op___ROR(int i) { int ii = Read8(i); ii = (ii & 0xFF) + ((ii) << 9) + ((f_c & 1) << 8); ii >>= 1; ii &= 0x1FF; Write8(i, ii); f_nzc = ii; }
        /// <summary>
        /// Adds 1 to the pulled word; pulling the seeded 0x1FFF gives 0x2000, which ends the run.
        /// </summary>
        void op___RTS(int i) { r_PC = Pull16() + 1; callCount--; }
        /// <summary>
        /// Carry means no borrow. A=5, M=3, C=1 gives 0x102, so A=2 and carry stays 1.
        /// </summary>
        void op___SBC(int i) { i = Read8(i); i = r_A + (i ^ 0xFF) + (f_c & 1); i &= 0x1FF; f_nzc = i; r_A = (byte)i; }
        /// <summary>
        /// All ones, so bit 0, the bit tested by branches and ADC/SBC, reads as 1.
        /// </summary>
        void op___SEC(int i) { f_c = ~0; }
        void op___SED(int i) { } //SEt Decimal
        void op___SEI(int i) { } //SEt Interrupt
        /// <summary>
        /// Stores into 0x8000–0x8FFF switch ROM banks through Write8.
        /// </summary>
        void op___STA(int i) { Write8(i, r_A); }
        void op___STX(int i) { Write8(i, r_X); }
        void op___STY(int i) { Write8(i, r_Y); }
        void op___TAX(int i) { i = r_A; r_X = (byte)i; f_nz = i; }
        void op___TAY(int i) { i = r_A; r_Y = (byte)i; f_nz = i; }
        void op___TXA(int i) { i = r_X; r_A = (byte)i; f_nz = i; }
        void op___TYA(int i) { i = r_Y; r_A = (byte)i; f_nz = i; }
        /// <summary>
        /// Zeroing the budget stops the loop with r_PC just past the unknown opcode, so Execute
        /// returns false.
        /// </summary>
        void op___ERROR(int i) { cyclesRemaining = 0; }
    }
}
