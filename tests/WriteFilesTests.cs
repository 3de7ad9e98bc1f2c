/*
 * Checks the fn_writeFiles output formats line by line and the sort orders of ds_foldChange,
 * ds_ksGroup and ds_sortFC. Each writer test builds small in-memory tables, writes to a temporary
 * file and compares every line, so the tab layout, header names and number formatting are fixed by
 * these expectations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace phosTool.Tests {
    public class WriteFilesTests {
        // one fold change per value, with the rank and label given
        static List<ds_foldChange> fn_fc(params double[] vals) {
            // rank is the value truncated to int and cutoffLabel its sign, so -2 gives rank -2 and
            // label -1.
            return vals.Select(v => new ds_foldChange { foldchange = v, rank = (int)v, cutoffLabel = Math.Sign(v) }).ToList();
        }

        [Fact]
        public void write_foldchangeFile_rowPerKey() {
            String path = Path.GetTempFileName();
            Dictionary<String, List<ds_foldChange>> fc = new Dictionary<String, List<ds_foldChange>> { { "k1", fn_fc(1.5, -2) }, { "k2", fn_fc(0.5, 3) } };
            new fn_writeFiles().write_foldchangeFile(path, fc, new List<String> { "C1", "C2" });

            // One row per key in dictionary order, values in case order, with doubles printed as
            // 1.5 and -2.
            Assert.Equal(new String[] { "Index\tC1\tC2", "k1\t1.5\t-2", "k2\t0.5\t3" }, File.ReadAllLines(path));
        }

        [Fact]
        public void write_kinaseSubFile_siteAndGeneSiteKeys() {
            String path = Path.GetTempFileName();
            Dictionary<String, Dictionary<String, List<ds_foldChange>>> rank = new Dictionary<String, Dictionary<String, List<ds_foldChange>>> {
                { "MTOR", new Dictionary<String, List<ds_foldChange>> {
                    { "EGFR_1060_AGSVQNPVyHNQPLNPAPSR_1079_y_Y1068_Y1068", fn_fc(1, 2) },
                    { "EGFR_AGSVQNPVyHNQ_S1070;T1072", fn_fc(1, 1) } } } };
            // Substrate.Seq and Substrate.Site come from the key: third and last fields for a
            // peptide key, second and last for a gene-site key. The rank 1 count is 1 for ranks
            // 1,2 and 2 for ranks 1,1.
            new fn_writeFiles().write_kinaseSubFile(path, rank, new List<String> { "C1", "C2" });

            Assert.Equal(new String[] { "Kinase\tSubstrate\tSubstrate.Seq\tSubstrate.Site\tNo. of Rank 1 tumor\tC1\tC2",
                "MTOR\tEGFR\tAGSVQNPVyHNQPLNPAPSR\tY1068\t1\t1\t2",
                "MTOR\tEGFR\tAGSVQNPVyHNQ\tS1070;T1072\t2\t1\t1" }, File.ReadAllLines(path));
        }

        [Fact]
        public void write_ratioFile_tablesSideBySide() {
            String path = Path.GetTempFileName();
            Func<double, Dictionary<String, ds_pepInfo>> fn_tab = v => new Dictionary<String, ds_pepInfo> {
                { "EGFR", new ds_pepInfo { quant_inv = new SortedDictionary<int, double> { { 0, v }, { 1, v + 1 } } } } };
            // The three tables appear side by side in argument order under the N, T and R headers,
            // giving 1,2 then 3,4 then 5,6.
            new fn_writeFiles().write_ratioFile(path, fn_tab(1), fn_tab(3), fn_tab(5), new List<String> { "N1", "N2" }, new List<String> { "T1", "T2" }, new List<String> { "R1", "R2" });

            Assert.Equal(new String[] { "Index\tN1\tN2\tT1\tT2\tR1\tR2", "EGFR\t1\t2\t3\t4\t5\t6" }, File.ReadAllLines(path));
        }

        [Fact]
        public void write_foldchangeFile2_byType() {
            String path = Path.GetTempFileName();
            String site = "EGFR_1060_AGSVQNPVyHNQPLNPAPSR_1079_y_Y1068_Y1068";
            String gsite = "EGFR_AGSVQNPVyHNQ_S1070;T1072";
            Dictionary<String, List<ds_foldChange>> fc = new Dictionary<String, List<ds_foldChange>> { { site, fn_fc(1, -1) }, { gsite, fn_fc(1, -1) }, { "EGFR", fn_fc(-1, 0) } };
            List<ds_ksGroup> ks = new List<ds_ksGroup> {
                new ds_ksGroup { kinase = "MTOR", substrate = "AKT1", keyIndex_site = site, keyIndex_gsite = gsite, keyIndex_glob = "EGFR" },
                new ds_ksGroup { kinase = "SRC", substrate = "EGFR", keyIndex_site = site, keyIndex_gsite = gsite, keyIndex_glob = "EGFR" },
                new ds_ksGroup { kinase = "PKA", substrate = "KRAS", keyIndex_site = site, keyIndex_glob = "KRAS" } };
            List<String> header = new List<String> { "C1", "C2" };
            fn_writeFiles wr = new fn_writeFiles();

            // The site type writes one row per group, indexed as kinase_siteKey, including the PKA
            // group.
            wr.write_foldchangeFile2(path, fc, "site", header, ks);
            Assert.Equal(new String[] { "Index\tKinase\tC1\tC2", "MTOR_" + site + "\tMTOR\t1\t-1", "SRC_" + site + "\tSRC\t1\t-1", "PKA_" + site + "\tPKA\t1\t-1" }, File.ReadAllLines(path));
            // The global type expects a single row, for the MTOR group; the SRC group, which
            // repeats the EGFR key, and the PKA group, whose KRAS key is not in fc, add none.
            wr.write_foldchangeFile2(path, fc, "global", header, ks);
            Assert.Equal(new String[] { "Index\tSubstrate\tC1\tC2", "EGFR\tAKT1\t-1\t0" }, File.ReadAllLines(path));
            // Here the index is the gene-site key without a kinase prefix, and only the MTOR row
            // is expected although SRC shares that key.
            wr.write_foldchangeFile2(path, fc, "global-site", header, ks);
            Assert.Equal(new String[] { "Index\tKinase\tC1\tC2", gsite + "\tMTOR\t1\t-1" }, File.ReadAllLines(path));
            // Any other type writes only the Substrate header.
            wr.write_foldchangeFile2(path, fc, "other", header, ks);
            Assert.Equal(new String[] { "Index\tSubstrate\tC1\tC2" }, File.ReadAllLines(path));
        }

        [Fact]
        public void sort_orderingForRanks() {
            List<ds_foldChange> fc = new List<ds_foldChange> { new ds_foldChange { foldchange = 1 }, new ds_foldChange { foldchange = double.NaN }, new ds_foldChange { foldchange = -1 } };
            List<ds_ksGroup> ks = new List<ds_ksGroup> { new ds_ksGroup { casePercentFC = 0.5 }, new ds_ksGroup { casePercentFC = 0.1 } };
            List<ds_sortFC> sfc = new List<ds_sortFC> { new ds_sortFC { fc = 2, origInx = 0 }, new ds_sortFC { fc = -3, origInx = 1 } };
            // ds_foldChange is expected to put NaN first and then ascend; ds_ksGroup ascends by
            // casePercentFC; ds_sortFC puts the -3 entry before the 2 entry.
            fc.Sort();
            ks.Sort();
            sfc.Sort();

            Assert.Equal(new List<double> { double.NaN, -1, 1 }, fc.Select(f => f.foldchange).ToList());
            Assert.Equal(new List<double> { 0.1, 0.5 }, ks.Select(k => k.casePercentFC).ToList());
            Assert.Equal(new List<int> { 1, 0 }, sfc.Select(s => s.origInx).ToList());
        }
    }
}
