/*
 * Drives IQuickColor on discovered models and checks the exact ELVABEX_QUICK_COLOR SET payloads
 * each fixture received, and their order. SavedQuickColorValues starts as the fixture's stored GET
 * reply and becomes whatever a save passes in. The SETs are counted with WaitFor because they can
 * reach the line after the calls return.
 */
using System.Collections.Generic;
using System.Linq;
using EvdeDor.Models.Interfaces;
using Xunit;
using static RDMLib.RDMEnums;

namespace EvdeDorModels.Tests
{
    /// <summary>
    /// Quick colour as the quick colour view models drive it: live values end 0x00 0x03, a save
    /// ends 0x00 0x01 and switching off ends 0x01 0x02.
    /// </summary>
    public class QuickColorTests
    {
        [Theory]
        [InlineData(true, new byte[] { 10, 20, 30, 40, 1, 0, 1 }, new byte[] { 200, 0, 0, 50, 1 }, new byte[] { 0, 0, 0, 0, 1 })]
        [InlineData(false, new byte[] { 50, 60, 0, 1 }, new byte[] { 255, 128 }, new byte[] { 0, 0 })]
        public void LiveSaveRevertAndOff(bool rgbw, byte[] held, byte[] colour, byte[] off)
        {
            var f = Line.I1(rgbw);
            var qc = (IQuickColor)Line.Discover(f).Single();

            // The saved values come from the fixture's reply read while the model is built.
            Assert.Equal(held, qc.SavedQuickColorValues);

            var live = colour.Concat(new byte[] { 0x00, 0x03 }).ToList();
            qc.SetQuickColor(live);
            var saved = colour.Concat(new byte[] { 0x00, 0x01 }).ToList();
            qc.SetAndUpdateQuickColorValues(saved);
            Assert.Equal(saved, qc.SavedQuickColorValues);
            // Revert sends the saved colours back as live values.
            var revert = qc.SavedQuickColorValues.Take(qc.SavedQuickColorValues.Count - 2).Concat(new byte[] { 0x00, 0x03 }).ToList();
            qc.SetQuickColor(revert);
            qc.SetQuickColor(off.Concat(new byte[] { 0x01, 0x02 }).ToList());

            // Four SETs are expected: the live value, the save, the revert and the switch-off.
            Line.WaitFor(() => f.SetsOf(RDM_PID.ELVABEX_QUICK_COLOR).Count == 4);
            var sent = f.SetsOf(RDM_PID.ELVABEX_QUICK_COLOR);
            Assert.Equal(new List<byte>[] { live, saved, revert, off.Concat(new byte[] { 0x01, 0x02 }).ToList() }, sent.Select(d => d.ToList()));
        }
    
        [Fact]
        public void OtherProductsSendQuickColourAndReadTheSavedValues()
        {
            var models = new[] { "P-2", "P-5", "I-2 RGBW", "I-6", "Q-8", "P-6 RGBW", "P-10 RGBW", "Q-2", "Q-10 RGBW" };
            // Manufacturer ids step by 0x1C00 from 0x0800 (0x0800, 0x2400, up to 0xE800), which
            // spreads the nine UIDs across the range that discovery splits.
            var fixtures = models.Select((m, i) => Line.Product(m, (ushort)(0x0800 + 0x1C00 * i))).ToArray();
            for (int i = 0; i < fixtures.Length; i++)
            {
                // The first byte is the fixture's index, so every fixture holds a different saved
                // value.
                fixtures[i][RDM_PID.ELVABEX_QUICK_COLOR] = new byte[] { (byte)i, 2, 3, 4, 0, 0, 1 };
            }
            var list = Line.Discover(fixtures);
            Assert.Equal(models.Length, list.Count);

            foreach (var f in fixtures)
            {
                // The model is matched by Uid, the UID as RDMLib holds it.
                var qc = Assert.IsAssignableFrom<IQuickColor>(list.Single(d => d.RDM_UID == f.Uid));
                Assert.Equal(f[RDM_PID.ELVABEX_QUICK_COLOR], qc.SavedQuickColorValues);
                var live = new List<byte> { 9, 8, 7, 6, 0, 0, 3 };
                var saved = new List<byte> { 9, 8, 7, 6, 0, 0, 1 };
                qc.SetQuickColor(live);
                qc.SetAndUpdateQuickColorValues(saved);
                Assert.Equal(saved, qc.SavedQuickColorValues);
                // SetsOf counts per fixture, so every fixture must show exactly its own two SETs.
                Line.WaitFor(() => f.SetsOf(RDM_PID.ELVABEX_QUICK_COLOR).Count == 2);
                Assert.Equal(new[] { live, saved }, f.SetsOf(RDM_PID.ELVABEX_QUICK_COLOR).Select(d => d.ToList()));
            }
        }
    }
}
