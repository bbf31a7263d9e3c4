/*
 * Pins down the data model: Sample field rules and copying, SampleCollection lookups by position
 * and Id, Sequence settings and user labels, external instrument method information, DataPoint
 * flags and grid column settings. The three ways of copying a sample differ: the copy constructor
 * gives a new Id and keeps the read-only state, CopyFrom keeps the target's Id, and Clone keeps
 * the source Id but clears read-only. SampleType, RawFileName and the start-up and shut-down flags
 * are linked, so setting one can change the others.
 */
using System;
using System.IO;
using System.Linq;
using BrimerelFisher.Foundation.Data;
using Xunit;

namespace BrimerelFisher.Tests
{
    public class SampleTests
    {
        /// <summary>
        /// Gives the tests a way to set IsReadOnly from a derived class.
        /// </summary>
        private class LockableSample : Sample
        {
            public void Lock()
            {
                IsReadOnly = true;
            }
        }

        [Fact]
        public void SampleKeepsItsFieldsAndCopiesThem()
        {
            // The getter drops the folder and extension from Runs/Run1.raw, and RawFileNameFull
            // rebuilds Run1.raw under Path, here Data.
            var sample = new Sample { SampleName = "S1", Path = "Data", RawFileName = "Runs/Run1.raw", DilutionFactor = 2.5, SampleType = SampleType.QC };
            sample.UserText[19] = "last";

            // A new sample's Path is TestData. A method sample has no raw file, so its full name
            // is empty.
            Assert.Equal("TestData", new Sample().Path);
            Assert.Equal("Run1", sample.RawFileName);
            Assert.Equal(Path.Combine("Data", "Run1.raw"), sample.RawFileNameFull);
            Assert.Equal(string.Empty, new Sample("method.meth").RawFileNameFull);

            // The copy constructor takes a new Id and its own UserText array, so changing the
            // copy's text at slot 19, the last, leaves the source's text unchanged.
            var copy = new Sample(sample);
            Assert.NotEqual(sample.Id, copy.Id);
            Assert.Equal(SampleType.QC, copy.SampleType);
            Assert.Equal(2.5, copy.DilutionFactor);
            copy.UserText[19] = "changed";
            Assert.Equal("last", sample.UserText[19]);

            // CopyFrom copies the values into an existing sample, which keeps its own Id.
            var target = new Sample();
            target.CopyFrom(sample);
            Assert.Equal("S1", target.SampleName);
            Assert.NotEqual(sample.Id, target.Id);

            // Clone keeps the Id but still gets its own UserText array.
            var clone = (Sample)sample.Clone();
            Assert.Equal(sample.Id, clone.Id);
            Assert.Equal("last", clone.UserText[19]);
            Assert.NotSame(sample.UserText, clone.UserText);
        }

        [Fact]
        public void SettersRejectNullUndeclaredEnumAndValuesBelowZero()
        {
            var sample = new Sample();

            Assert.Throws<ArgumentNullException>(() => sample.Comment = null);
            Assert.Throws<ArgumentOutOfRangeException>(() => sample.SampleType = (SampleType)55);
            Assert.Throws<ArgumentOutOfRangeException>(() => sample.SampleWeight = -0.1);
            // A nineteen-element UserText array is refused with IndexOutOfRangeException rather
            // than with an argument exception.
            Assert.Throws<IndexOutOfRangeException>(() => sample.UserText = new string[19]);
        }

        [Fact]
        public void SampleTypeAndRawFileNameKeepEachOtherInStep()
        {
            // Trace: a new sample's raw name is RawData, and InstMethod clears it. A data type
            // such as Blank restores RawData, and an empty name turns the type to InstMethod.
            // Naming a raw file on a start-up method sample makes it Unknown and drops the flag.
            var sample = new Sample();
            Assert.Equal("RawData", sample.RawFileName);

            sample.SampleType = SampleType.InstMethod;
            Assert.Equal(string.Empty, sample.RawFileName);

            sample.SampleType = SampleType.Blank;
            Assert.Equal("RawData", sample.RawFileName);

            sample.RawFileName = string.Empty;
            Assert.Equal(SampleType.InstMethod, sample.SampleType);

            sample.IsStartUpMethod = true;
            sample.RawFileName = "Run2";
            Assert.Equal(SampleType.Unknown, sample.SampleType);
            Assert.False(sample.IsStartUpMethod);
        }

        [Fact]
        public void StartUpAndShutDownFlagsNeedAnInstMethodSampleAndExcludeEachOther()
        {
            // On an Unknown sample both flags are silently ignored rather than refused.
            var sample = new Sample { SampleType = SampleType.Unknown };
            sample.IsStartUpMethod = true;
            sample.IsShutDownMethod = true;
            Assert.False(sample.IsStartUpMethod || sample.IsShutDownMethod);

            // This constructor gives an InstMethod sample, so the flags stick, but setting
            // shut-down clears start-up.
            var method = new Sample("method.meth", "A1", 5.0);
            method.IsStartUpMethod = true;
            Assert.True(method.IsStartUpMethod);
            method.IsShutDownMethod = true;
            Assert.True(method.IsShutDownMethod);
            Assert.False(method.IsStartUpMethod);
        }

        [Fact]
        public void ReadOnlySampleRefusesChangesAndPassesItOnToCopies()
        {
            var sample = new LockableSample { SampleName = "locked" };
            sample.Lock();

            // Once the sample is locked, its setters, including the flags, and CopyFrom throw, and
            // a copy made by the constructor is locked as well.
            Assert.Throws<InvalidOperationException>(() => sample.SampleName = "x");
            Assert.Throws<InvalidOperationException>(() => sample.IsStartUpMethod = false);
            Assert.Throws<InvalidOperationException>(() => sample.CopyFrom(new Sample()));
            Assert.Throws<InvalidOperationException>(() => new Sample(sample).Comment = "x");
            Assert.Throws<ArgumentNullException>(() => new Sample().CopyFrom(null));
        }

        [Fact]
        public void CloneClearsReadOnlyAndHasItsOwnMethodInformation()
        {
            var sample = new LockableSample();
            sample.SetExternalInstrumentMethodInformationArray(new[] { new ExternalInstrumentMethodInformation("Pump", "text") });
            sample.Lock();

            // The clone of a locked sample is writable and owns its method information, so
            // replacing the clone's array leaves the source's Pump entry in place.
            var clone = (Sample)sample.Clone();
            clone.Comment = "changed";
            clone.SetExternalInstrumentMethodInformationArray(new[] { new ExternalInstrumentMethodInformation("Oven", "text") });

            Assert.Equal("Pump", sample.GetExternalInstrumentMethodInformationArray()[0].Name);
            Assert.Equal("Oven", clone.GetExternalInstrumentMethodInformationArray()[0].Name);
        }
    }

    public class SampleCollectionTests
    {
        [Fact]
        public void CollectionFindsAddsAndRemovesSamples()
        {
            var first = new Sample { SampleName = "first" };
            var second = new Sample { SampleName = "second" };
            var third = new Sample { SampleName = "third" };
            var samples = new SampleCollection();
            samples.Add(first);
            samples.Add(third);
            // Insert at 1 places second between first and third.
            samples.Insert(1, second);

            Assert.Same(second, samples[1]);
            Assert.Same(third, samples[third.Id]);
            Assert.True(samples.Contains(first) && samples.Contains(first.Id));
            Assert.Equal(2, samples.IndexOf(third));
            Assert.Equal(new[] { "first", "second", "third" }, samples.Select(s => s.SampleName));

            var array = new Sample[4];
            // Writing starts at index 1, so array[0] stays null.
            samples.CopyTo(array, 1);
            Assert.Same(first, array[1]);

            // Clone copies each sample as a new object with the same Id.
            var clone = (SampleCollection)samples.Clone();
            Assert.Equal(second.Id, clone[1].Id);
            Assert.NotSame(second, clone[1]);

            samples.Remove(first);
            samples.Remove(third.Id);
            Assert.Single(samples);
            Assert.Equal(0, samples.IndexOf(second.Id));
        }

        [Fact]
        public void RepeatedIdIsRejectedAndUnknownIdIsNotFound()
        {
            var sample = new Sample();
            var samples = new SampleCollection();
            samples.Add(sample);

            // Clones share the Id, so Add and Insert refuse them. Removing an object not in the
            // collection throws, whereas removing an unknown Id is a silent no-op.
            Assert.Throws<ArgumentException>(() => samples.Add((Sample)sample.Clone()));
            Assert.Throws<ArgumentException>(() => samples.Insert(0, (Sample)sample.Clone()));
            Assert.Throws<ArgumentException>(() => samples.Remove(new Sample()));

            var unknown = Guid.NewGuid();
            // Unknown Ids give null, false and -1 rather than throwing.
            Assert.Null(samples[unknown]);
            Assert.False(samples.Contains(unknown));
            Assert.Equal(-1, samples.IndexOf(unknown));
            samples.Remove(unknown);
            Assert.Single(samples);
        }
    }

    public class SequenceTests
    {
        [Fact]
        public void SequenceKeepsItsSettingsAndClonesItsSamples()
        {
            var labels = Enumerable.Range(1, 20).Select(i => "L" + i).ToArray();
            var sample = new Sample();
            var sequence = new Sequence("Seq", new SampleCollection { sample }, BracketType.Open, labels) { TrayName = "Tray" };
            // Changing the caller's array afterwards doesn't reach the sequence, which still reads
            // L1, so the sequence keeps its own copy.
            labels[0] = "changed";

            Assert.Equal("Seq", sequence.Name);
            Assert.Equal(BracketType.Open, sequence.BracketType);
            Assert.Equal("Tray", sequence.TrayName);
            Assert.Equal("L1", sequence.UserLabels[0]);
            Assert.Same(sample, sequence.Samples[0]);

            // Clone keeps the Id and makes a new label array and new sample objects with the same
            // Ids, while the original still holds the very sample it was given.
            var clone = (Sequence)sequence.Clone();
            Assert.Equal(sequence.Id, clone.Id);
            Assert.Equal("L20", clone.UserLabels[19]);
            Assert.NotSame(sequence.UserLabels, clone.UserLabels);
            Assert.NotSame(sample, clone.Samples[0]);
            Assert.Equal(sample.Id, clone.Samples[0].Id);
        }

        [Fact]
        public void UserLabelsMustNumberTwenty()
        {
            // A name-only sequence has twenty empty labels. The constructor refuses nineteen with
            // ArgumentException, and the setter refuses twenty-one with IndexOutOfRangeException.
            // A null TrayName reads back as empty.
            Assert.Equal(Enumerable.Repeat(string.Empty, 20), new Sequence("Seq").UserLabels);
            Assert.Throws<ArgumentException>(() => new Sequence("Seq", new SampleCollection(), BracketType.None, new string[19]));
            Assert.Throws<IndexOutOfRangeException>(() => new Sequence().UserLabels = new string[21]);
            Assert.Throws<ArgumentNullException>(() => new Sequence().UserLabels = null);
            Assert.Throws<ArgumentNullException>(() => new Sequence(null));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Sequence().BracketType = (BracketType)7);
            Assert.Equal(string.Empty, new Sequence { TrayName = null }.TrayName);
        }
    }

    public class ExternalInstrumentMethodInformationTests
    {
        [Fact]
        public void InformationKeepsItsDataAndSampleKeepsCopies()
        {
            var stream = new MemoryStream();
            stream.Write(new byte[] { 1, 2, 3 }, 0, 3);
            // The written stream is left at position 3, its end, yet all three bytes come back,
            // and the output is rewound to position 0.
            var information = new ExternalInstrumentMethodInformation("Pump", "flow 1 ml/min", stream);

            var output = new MemoryStream();
            Assert.True(information.GetBinaryData(output));
            Assert.Equal(0, output.Position);
            Assert.Equal(new byte[] { 1, 2, 3 }, output.ToArray());

            var clone = (ExternalInstrumentMethodInformation)information.Clone();
            Assert.Equal("Pump", clone.Name);
            Assert.Equal("flow 1 ml/min", clone.Text);

            var sample = new Sample();
            var array = new[] { information };
            // Set and Get both copy: the stored entry differs from the one passed in, two Get
            // calls give different objects, and a copied sample carries the entries too.
            sample.SetExternalInstrumentMethodInformationArray(array);
            var stored = sample.GetExternalInstrumentMethodInformationArray();
            Assert.Equal("Pump", stored.Single().Name);
            Assert.NotSame(information, stored[0]);
            Assert.NotSame(stored[0], sample.GetExternalInstrumentMethodInformationArray()[0]);
            Assert.Equal("Pump", new Sample(sample).GetExternalInstrumentMethodInformationArray()[0].Name);

            // Setting null leaves an empty array, not null.
            sample.SetExternalInstrumentMethodInformationArray(null);
            Assert.Empty(sample.GetExternalInstrumentMethodInformationArray());
        }

        [Fact]
        public void NameAndStreamAreRequired()
        {
            // An empty name counts as missing, like null. A null source or output stream is
            // refused, and an entry made from a stream alone has null Text.
            Assert.Throws<ArgumentNullException>(() => new ExternalInstrumentMethodInformation(string.Empty, "text"));
            Assert.Throws<ArgumentNullException>(() => new ExternalInstrumentMethodInformation(null, new MemoryStream()));
            Assert.Throws<ArgumentNullException>(() => new ExternalInstrumentMethodInformation("name", "text", null));
            Assert.Throws<ArgumentNullException>(() => new ExternalInstrumentMethodInformation("name", (MemoryStream)null));
            Assert.Throws<ArgumentNullException>(() => new ExternalInstrumentMethodInformation("name", "text").GetBinaryData(null));
            Assert.Null(new ExternalInstrumentMethodInformation("name", new MemoryStream()).Text);
        }

        [Fact]
        public void BinaryDataIsExactlyTheStreamsBytes()
        {
            var stream = new MemoryStream(new byte[] { 7, 8, 9 });

            var output = new MemoryStream();
            new ExternalInstrumentMethodInformation("Oven", stream).GetBinaryData(output);
            Assert.Equal(new byte[] { 7, 8, 9 }, output.ToArray());
        }
    }

    public class DataPointTests
    {
        [Fact]
        public void PeakFlagsShareOneFieldAndTakePartInEquality()
        {
            // Each of the seven flags is one bit of Flags: all set gives 1+2+4+8+16+32+64 = 127,
            // and clearing Saturated gives 95, so Saturated is the 32 bit.
            var point = new DataPoint { Position = 1.5, Intensity = 200, ScanPosition = 3 };
            point.Fragmented = true;
            point.Merged = true;
            point.Reference = true;
            point.Exception = true;
            point.Modified = true;
            point.Saturated = true;
            point.LockPeak = true;
            Assert.Equal(127, point.Flags);

            point.Saturated = false;
            Assert.Equal(127 - 32, point.Flags);
            Assert.True(point.Fragmented && point.Merged && point.Reference && point.Exception && point.Modified && point.LockPeak);

            // Assignment copies the DataPoint, so clearing Merged on the copy leaves point as it
            // was. The two then compare unequal, since Flags takes part in equality.
            var same = point;
            Assert.True(same == point);
            Assert.Equal(point.GetHashCode(), same.GetHashCode());
            same.Merged = false;
            Assert.True(same != point);
            Assert.False(point.Equals(null));
        }
    }

    public class DisplayedColumnGridSettingTests
    {
        [Fact]
        public void ColumnsSplitIntoDisplayedAndAvailable()
        {
            // Whether a column is displayed follows the second boolean argument: Name and Volume
            // pass true and are displayed, while Vial passes false and is only available.
            var name = new DisplayedColumnGridSetting("Name", "100", "0", 0, true, true, false, false, ColumnsTypes.TextBox);
            var vial = new DisplayedColumnGridSetting("Vial", "50", "0", 1, true, false);
            var volume = new DisplayedColumnGridSetting("Volume", "60", "2", 2, false, true, false, true, ColumnsTypes.Double, "Vol");
            var all = new[] { name, vial, volume };

            Assert.Equal(new[] { name, volume }, DisplayedColumnGridSetting.ExtractDisplayedColumns(all));
            Assert.Equal(new[] { vial }, DisplayedColumnGridSetting.ExtractAvailableColumns(all));
            Assert.Empty(DisplayedColumnGridSetting.ExtractDisplayedColumns(new DisplayedColumnGridSetting[0]));

            // Changing the clone's width leaves the source's width unchanged, and the clone keeps
            // the header text and the lock flag.
            var clone = (DisplayedColumnGridSetting)volume.Clone();
            clone.Width = "80";
            Assert.Equal("60", volume.Width);
            Assert.Equal("Vol", clone.ColumnHeaderText);
            Assert.True(clone.IsLock);
        }
    }
}
