using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using RalneVo.ClassLibraries;
using RalneVo.WorkBed.v2;
using Xunit;

namespace RalneVo.ProgList.v2.Tests
{
    [Collection("list")]
    public class ListRunTests
    {
        [Fact]
        public void AListRowRunsItsProgramsAsOftenAsTheListRepeats()
        {
            ListFixture.List("repeating.xmlst", "repeated.tcn", ";#164=5");
            ListFixture.Program("after.tcn");

            ProgList list = new ProgList();
            Assert.True(list.AddRow("#161=repeating.xmlst;#164=2"));
            Assert.True(list.AddRow("#161=after.tcn"));
            Assert.True(list.StartList());
            object[,] lister;
            string[] programs, variables;
            Assert.True(list.NewL(out lister, out programs, out variables));
            Assert.Equal(new[] { "repeated.tcn", "repeated.tcn", "after.tcn" }, programs.Select(Path.GetFileName));
            Assert.Equal(list.ExeRowCount, programs.Length);
            list.EndList();
        }

        [Fact]
        public void RowsAddedOrReadWithoutAnActiveRowBehaveAsFound()
        {
            ListFixture.Program("first.tcn");
            ListFixture.Program("second.tcn");
            ProgList empty = new ProgList();
            empty.AddRowAfter();
            Assert.Equal(1, empty.Rows.Count);

            ProgList list = new ProgList();
            Assert.True(list.AddRow("#161=first.tcn;#168=600.5"));
            Assert.True(list.AddRow("#161=second.tcn"));
            list.AddRowAfter();
            Assert.Equal(new object[] { "first.tcn", "second.tcn", "" }, list.Rows.Cast<RowData>().Select(row => row.cells[ColumnData.FileNameColKey].value));

            string data;
            long column;
            Assert.True(list.ReadElement(out data, 1, out column, 168));
            Assert.Equal("600.5", data);
            Assert.True(list.ReadElement(out data, (RowData)list.Rows[1], out column, 161));
            Assert.Equal("second.tcn", data);
        }

        [Fact]
        public void AListFileThatCannotBeReadLeavesNoRowBehind()
        {
            ListFixture.Program("inner.tcn");
            File.WriteAllText(Path.Combine(TpaIni.GetDirList(), "broken.xmlst"), "<List><Rows><Row FileName=\"inner.tcn\"></Row></List>");
            ProgList list = new ProgList();
            Assert.False(list.AddRow("#161=broken.xmlst"));
            Assert.Empty(list.Rows);
        }

        [Fact]
        public void TheFieldsInUseAreReportedOnAListWithoutAFieldReductionColumn()
        {
            ListFixture.Program("field.tcn");
            ProgList list = new ProgList();
            List<int> used = new List<int>();
            list.OnModifiedFields += (field, field2, val) => { if (val && !field2) used.Add(field); };
            Assert.True(list.AddRow("#161=field.tcn"));
            // the field's name, as the list language gives it
            ((RowData)list.Rows[0]).cells[ColumnData.FieldColKey].value = "S";
            list.CheckField();
            Assert.Equal(2, Assert.Single(used));
        }

        [Fact]
        public void TheDevicesStoredInAListAreReadBackToTheirOwnIds()
        {
            ListFixture.Program("first.tcn");
            string listName = Path.Combine(TpaIni.GetDirList(), "devices.xmlst");
            ProgListCtrl.SaveDevicesInList = true;
            try
            {
                ProgList list = new ProgList();
                Assert.True(list.AddRow("#161=first.tcn"));
                list.DevicesToSave = new List<string> { "1;5;", "11;7;" };
                Assert.True(list.WriteListXml(listName, new BenchPosition(), true));

                ProgList read = new ProgList();
                read.DevicesToSave = new List<string> { "1;0;", "11;0;" };
                Assert.True(read.ReadListXml(listName));
                Assert.Equal(new[] { "1;5;", "11;7;" }, read.DevicesToSave);
            }
            finally
            {
                ProgListCtrl.SaveDevicesInList = false;
            }
        }
    }

    public class CellValueTests
    {
        /// <summary>
        /// The grid shows and writes cells through TypeConversion, internal to the library
        /// </summary>
        private static object Convert(string method, params object[] args)
        {
            MethodInfo info = typeof(ProgList).Assembly.GetType("RalneVo.ProgList.v2.TypeConversion")
                .GetMethod(method, args.Select(arg => arg.GetType()).ToArray());
            return info.Invoke(null, args);
        }

        [Fact]
        public void SingleColumnsAndLongDurationsAreShown()
        {
            object single = Convert("StringToValue", "Single", "2.5", 2);
            Assert.Equal("2.5", Convert("ObjectToValue", "Single", single));
            Assert.Equal(Conversion.DoubleToString(2.5), Convert("ValueToString", "Single", single));
            Assert.Equal("25:30:00", Convert("ObjectToValue", "TimeSpan", new TimeSpan(1, 1, 30, 0)));
        }
    }
}
