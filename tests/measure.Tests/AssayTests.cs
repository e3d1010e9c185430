/*
 * Compiles assay trees through AssayParser against an InstrumentDouble and checks the instruction
 * bytes it records, then tests the node tree apart from any instrument: reading, editing, cloning,
 * writing and time estimates. Each parse test opens its own device and Analyser in a using block,
 * and NewParser builds a fresh parser on that analyser. The compiled program is read back from
 * device.Program as a list of byte arrays, one per instruction slot, with the opcode in byte 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Belnetor.CylaRex;
using Belnetor.GenomEraCDX;
using Xunit;

namespace measure.Tests
{
    public class AssayTests
    {
        const string AssayXml =
            "<assay name=\"Test\">" +
            "<protocol protocol_name=\"Pcr\">" +
            "<temperature_block block_name=\"block1\" temp_target=\"95\"/>" +
            "<temperature_block block_name=\"sealer\" temp_target=\"160\" seal_time=\"10\"/>" +
            "<label label_number=\"1\" counting_mode=\"tr_fluoro\" emission_filter=\"1\" exitation_filter=\"1\" low_window=\"400\" high_window=\"800\" retries=\"0\"/>" +
            "</protocol>" +
            "<assay_run><call protocol=\"Pcr\" cycle_count=\"2\"/><seal/></assay_run>" +
            "</assay>";

        // Joined as InstrumentServer joins them, on the movers InstrumentBase makes.
        static AssayParser NewParser(Analyser analyser)
        {
            // One MoverDevice per MotorIndex value, at address 29184 + 256 * index; index 2, for
            // example, gives 29696.
            var movers = Enum.GetValues(typeof(InstrumentParameters.MotorIndex)).Cast<InstrumentParameters.MotorIndex>()
                .Select(i => new MoverDevice(analyser, 29184u + 256u * (uint)i, i)).ToArray();
            // The message callback discards every message the parser reports.
            return new AssayParser(new Assay(analyser, movers, new InstrumentParameters(), new InstrumentSettings()), m => { });
        }

        [Fact]
        public void AssayTree_CompilesIntoInstructions()
        {
            var device = new InstrumentDouble();
            using (var analyser = new Analyser(InstrumentDouble.Open(device)))
            {
                var parser = NewParser(analyser);
                // One flag per chip position, in order; the seal-register check below expects this
                // mask as 1, 0, 1, 1.
                parser.SealedPositions = new[] { true, false, true, true };
                var root = new node(node.node_type.assay_run);
                root.read_assay_from_string(AssayXml);

                // The callback ignores the temperature reports, so only the recorded program and
                // the parser's state are checked.
                parser.Parse(analyser, root, 12, 5, true, (final, temp) => { });

                var program = device.Program;
                Assert.Equal(0, device.BadCommands);
                Assert.True(program.Count > 100);
                // Each slot either starts with an opcode no higher than Exit or is an immediate
                // argument slot.
                Assert.All(program, i => Assert.True(i[0] <= (byte)AssayOpCode.Exit || i[0] == (byte)AssayArgType.Immediate));
                // Every jump to an address has been given its destination in place of the placeholder's 0,
                // but the calls of the routines the instrument session lays down ahead of the parse
                // (exception handler, block and sealing routines): each after the move of its return
                // address, the next slot.
                for (int n = 1; n < program.Count; n++)
                {
                    // GetBytes of an int gives 4 bytes, so the 3 prefix bytes plus the return
                    // address n + 1 fill the 7 bytes compared.
                    bool call = program[n - 1].Take(7).SequenceEqual(new byte[] { (byte)AssayOpCode.Move, (byte)AssayArgType.Immediate, 4 }.Concat(BitConverter.GetBytes(n + 1)));
                    // Only 5-byte jumps carry an address, read from bytes 3 and 4.
                    if ((program[n][0] == (byte)AssayOpCode.Jump || program[n][0] == (byte)AssayOpCode.JumpTrue) && program[n].Length == 5)
                        Assert.True(call || BitConverter.ToUInt16(program[n], 3) != 0, "jump at " + n);
                }
                // Sealing sets the four seal-position registers from the mask, and no others.
                var seals = program.Where(i => i.Length == 5 && i[0] == (byte)AssayOpCode.Move && i[4] >= (byte)AssayRegister.SealPos0 && i[4] < (byte)AssayArgType.RegCount);
                // In these 5-byte Moves, byte 3 holds the value and byte 4 the target register,
                // from SealPos0 up to RegCount.
                Assert.Equal(new byte[] { 1, 0, 1, 1 }, seals.Select(i => i[3]));
                Assert.Equal(new[] { AssayRegister.SealPos0, AssayRegister.SealPos1, AssayRegister.SealPos2, AssayRegister.SealPos3 }, seals.Select(i => (AssayRegister)i[4]).ToArray());
                // The label logs the codes the results are rebuilt from.
                var logged = program.Where(i => i[0] == (byte)AssayOpCode.Call && BitConverter.ToUInt32(i, 1) == 109 && i[8] == 2).Select(i => (int)BitConverter.ToUInt16(i, 9));
                // In xUnit's Subset the first set is the superset, so every code listed must be
                // logged; other logged codes are allowed.
                Assert.Subset(new HashSet<int>(logged), new HashSet<int> { 28705, 28706, 28704, 28681, 28726, 28730, 28673, 28676 });
                Assert.Single(parser.MeasSequences);
                Assert.Equal(2 * 2 * 4, parser.ResultCount);
            }
        }

        [Fact]
        public void SecondSealInOneRun_IsRefused()
        {
            var device = new InstrumentDouble();
            using (var analyser = new Analyser(InstrumentDouble.Open(device)))
            {
                var parser = NewParser(analyser);
                var root = new node(node.node_type.assay_run);
                root.read_assay_from_string("<assay><protocol protocol_name=\"S\"><temperature_block block_name=\"sealer\" temp_target=\"160\"/></protocol>" +
                    "<assay_run><call protocol=\"S\" cycle_count=\"1\"/><seal/><seal/></assay_run></assay>");
                // The sealer protocol runs once, and the second seal node alone makes Parse throw.
                var e = Assert.Throws<ApplicationException>(() => parser.Parse(analyser, root, 0, 0, false, (final, temp) => { }));
                Assert.Contains("Only one sealing", e.Message);
            }
        }

        [Fact]
        public void NodeTree_IsReadEditedClonedAndWritten()
        {
            var tree = new node(AssayXml);
            // Assay, protocol, two temperature blocks, label, assay_run, call and seal give 8
            // nodes.
            Assert.Equal(8, tree.node_count());
            var run = tree.node_list.Single(n => n.type == node.node_type.assay_run);
            var call = run.node_list[0];
            Assert.Equal("call Pcr cycle_count=2", call.get_type_string());

            var copy = tree.clone();
            call.set_attribute("cycle_count", "3");
            // Removing the seal leaves 7 nodes, the count checked after the round trip.
            tree.remove_node(run.node_list[1]);
            // The copy keeps cycle_count 2 after the original's call was set to 3, so the clone
            // does not share attribute objects with the tree.
            Assert.Equal("2", copy.node_list[1].node_list[0].get_attribute("cycle_count"));

            string xml = "";
            tree.write_assay_to_string(ref xml);
            var back = new node(xml);
            Assert.Equal(7, back.node_count());
            Assert.Equal("Test", back.get_attribute("name"));
            Assert.Equal("3", back.node_list[1].node_list[0].get_attribute("cycle_count"));
            // Attributes come back in the order they were written in the XML.
            Assert.Equal(new[] { "block_name", "temp_target", "seal_time" }, back.node_list[0].node_list[1].attribute_list.Select(a => a.name));

            // Read from a file, which is free to be written again afterwards.
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(file, AssayXml);
            var fromFile = new node(node.node_type.assay);
            fromFile.read_assay_from_file(file);
            Assert.Equal(8, fromFile.node_count());
            // This write succeeds only if reading the file released it.
            System.IO.File.WriteAllText(file, "<assay/>");
            System.IO.File.Delete(file);
        }

        [Fact]
        public void CallTime_CountsEachCycle()
        {
            // Protocol P only seals, so its time scales with the chip count, 4, passed to
            // node_assay_time.
            var tree = new node("<assay><protocol protocol_name=\"P\"><seal/></protocol><assay_run><call protocol=\"P\" cycle_count=\"3\"/></assay_run></assay>");
            var call = tree.node_list[1].node_list[0];
            // Each cycle seals 4 chips (30 s each); the call adds its download time.
            Assert.Equal(3 * 120 + 60, call.node_assay_time(tree, 4));
            // A test step runs its measurement protocol once and its additional one as often as set,
            // with a download for each.
            var testStep = new node("<assay><protocol protocol_name=\"P\"><seal/></protocol><test measurement_protocol=\"P\" additional_cycles_protocol=\"P\" additional_cycles=\"2\"/></assay>");
            // Two downloads (2 * 60), the additional protocol twice (2 * 120) and the measurement
            // protocol once (120) give 480.
            Assert.Equal(2 * 60 + 2 * 120 + 120, testStep.node_list[1].node_assay_time(testStep, 4));
        }
    }
}
