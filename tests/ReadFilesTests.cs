/*
 * Checks the fn_readFiles parsers against small inputs written to temporary files: the expression
 * matrix in peptide-site, gene-site, global and RNA forms, the sample sheet, the PhosphoSitePlus
 * table and the target kinase-substrate list. Each test asserts exact keys, their order and parsed
 * fields, so the expected strings pin down the key formats used elsewhere.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace phosTool.Tests {
    public class ReadFilesTests {
        // writes the given lines to a new temp file
        public static String fn_tmp(params String[] lines) {
            // GetTempFileName creates an empty file and WriteAllLines overwrites it; the files
            // stay on disk after the tests.
            String path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void expressionMatrix_peptideSites() {
            // Worked key: y sits at offset 8 of AGSVQNPVyHNQPLNPAPSR, so the start is 1068 - 8 =
            // 1060 and the end is 1060 + 20 - 1 = 1079; for RPHFsYtA, s at offset 4 gives 469 and
            // 476. The EGFR and AKT1 rows keep three of four values and are expected at 0.75,
            // while the MTOR row and the row whose site field is 0 are expected to be dropped.
            String path = fn_tmp("Name\tT1\tN1\tT2\tN2",
                "EGFR_1068_x_y_Y1068_AGSVQNPVyHNQPLNPAPSR\t2.5\t1.0\tNA\t0.5",
                "AKT1_473_x_y_S473T475_RPHFsYtA\t1\t\t3\t4",
                "MTOR_100_x_y_S102_AAsK\tNA\t0\t1\t2",
                "EGFR_1000_x_y_0_AGSVK\t1\t2\t3\t4");
            List<String> header;
            Dictionary<String, ds_pepInfo> res = new fn_readFiles().readZenvovik_expressionMatrix(path, "site", out header, 0.75);

            Assert.Equal(new List<String> { "T1", "N1", "T2", "N2" }, header);
            Assert.Equal(new List<String> { "EGFR_1060_AGSVQNPVyHNQPLNPAPSR_1079_y_Y1068_Y1068", "AKT1_469_RPHFsYtA_476_y_S473T475_S473;T475" }, res.Keys.ToList());
            ds_pepInfo p = res["EGFR_1060_AGSVQNPVyHNQPLNPAPSR_1079_y_Y1068_Y1068"];
            Assert.Equal(1060, p.startP);
            Assert.Equal(1079, p.endP);
            Assert.Equal(new Dictionary<int, String> { { 8, "Y1068" } }, p.sites);
            // The NA cell becomes 999999, the value Program treats as missing.
            Assert.Equal(new List<double> { 2.5, 1.0, 999999, 0.5 }, p.quant_inv.Values.ToList());
            Assert.Equal(new Dictionary<int, String> { { 4, "S473" }, { 6, "T475" } }, res["AKT1_469_RPHFsYtA_476_y_S473T475_S473;T475"].sites);
            // an empty cell stays under its own sample
            Assert.Equal(new List<double> { 1, 999999, 3, 4 }, res["AKT1_469_RPHFsYtA_476_y_S473T475_S473;T475"].quant_inv.Values.ToList());
        }

        [Fact]
        public void expressionMatrix_geneSites() {
            // Without position fields the key becomes gene, sequence and sites joined by
            // semicolons, and sites is keyed by residue number instead of peptide offset.
            String path = fn_tmp("Name\tT1\tN1", "EGFR_S1070T1072_AGSVQNPVyHNQ\t1\t2");
            List<String> header;
            Dictionary<String, ds_pepInfo> res = new fn_readFiles().readZenvovik_expressionMatrix(path, "site", out header, 0.75);

            Assert.Equal(new List<String> { "EGFR_AGSVQNPVyHNQ_S1070;T1072" }, res.Keys.ToList());
            Assert.Equal(new Dictionary<int, String> { { 1070, "S1070" }, { 1072, "T1072" } }, res["EGFR_AGSVQNPVyHNQ_S1070;T1072"].sites);
        }

        [Fact]
        public void expressionMatrix_globalAndRna() {
            // This comma-separated file expects the duplicate EGFR row to keep its first values,
            // AKT1 with one of two values to survive at 0.5 and MTOR with NA and 0 to be dropped;
            // only the global type sets prot to the gene.
            String path = fn_tmp("Gene,T1,N1", "EGFR,1,2", "EGFR,5,6", "AKT1,NA,3", "MTOR,NA,0");
            List<String> header;
            Dictionary<String, ds_pepInfo> glob = new fn_readFiles().readZenvovik_expressionMatrix(path, "global", out header, 0.5);
            Dictionary<String, ds_pepInfo> rna = new fn_readFiles().readZenvovik_expressionMatrix(path, "rna", out header, 0.5);

            Assert.Equal(new List<String> { "T1", "N1" }, header);
            Assert.Equal(new List<String> { "EGFR", "AKT1" }, glob.Keys.ToList());
            Assert.Equal(new List<double> { 1, 2 }, glob["EGFR"].quant_inv.Values.ToList());
            Assert.Equal("EGFR", glob["EGFR"].prot);
            Assert.Equal(new List<String> { "EGFR", "AKT1" }, rna.Keys.ToList());
            Assert.Equal("", rna["EGFR"].prot);
        }

        [Fact]
        public void read_Samples_pairsByCase() {
            // C3 has no normal aliquot and is expected to be left out; N1 has no RNA column and
            // reads as an empty rnaID.
            String path = fn_tmp("Aliquot\tCase\tTissue\tRNA", "T1\tC1\tTumor\tR1", "N1\tC1\tNormal", "T3\tC3\tTumor");
            Dictionary<String, List<ds_sampleInfo>> res = new fn_readFiles().read_Samples(path);

            Assert.Equal(new List<String> { "C1" }, res.Keys.ToList());
            Assert.Equal(new List<String> { "T1", "N1" }, res["C1"].Select(s => s.aliquoteID).ToList());
            Assert.Equal("Normal", res["C1"][1].tissue);
            Assert.Equal(new List<String> { "R1", "" }, res["C1"].Select(s => s.rnaID).ToList());
        }

        [Fact]
        public void read_PhosphoSitePlus_humanSTYOnly() {
            // Two leading lines precede the header; the mouse row and the K100-ub row are expected
            // to be excluded, the row with an empty SUB_GENE_ID kept, and kgene taken from GENE
            // rather than KINASE.
            String path = fn_tmp("version 1", "",
                "GENE\tKINASE\tKIN_ACC_ID\tKIN_ORGANISM\tSUBSTRATE\tSUB_GENE_ID\tSUB_ACC_ID\tSUB_GENE\tSUB_ORGANISM\tSUB_MOD_RSD",
                "MTOR\tmTOR\tP42345\thuman\tAKT1\t207\tP31749\tAKT1\thuman\tS473",
                "Mtor\tmTOR\tQ9JLN9\tmouse\tAkt1\t11651\tP31750\tAkt1\tmouse\tS473",
                "SRC\tSrc\tP12931\thuman\tEGFR\t1956\tP00533\tEGFR\thuman\tK100-ub",
                "MTOR\tmTOR\tP42345\thuman\tRPS6KB1\t\tP23443\tRPS6KB1\thuman\tT389");
            Dictionary<String, List<ds_phosSitePlus>> res = new fn_readFiles().read_PhosphoSitePlus_infoFile(path);

            Assert.Equal(new List<String> { "MTOR" }, res.Keys.ToList());
            Assert.Equal(new List<String> { "AKT1", "RPS6KB1" }, res["MTOR"].Select(s => s.sgene).ToList());
            ds_phosSitePlus ps = res["MTOR"][1];
            Assert.Equal(new Object[] { "MTOR", "P42345", "P23443", "T389", 389 }, new Object[] { ps.kgene, ps.kacc, ps.sacc, ps.sSite, ps.sSiteNum });
        }

        [Fact]
        public void readTargetKinSub_groupsByKinase() {
            // The K100 row is expected to be dropped, and sSiteNum holds the digits of the site.
            String path = fn_tmp("Kinase\tSubstrate\tSite", "MTOR\tAKT1\tS473", "SRC\tEGFR\tK100", "MTOR\tRPS6KB1\tT389");
            Dictionary<String, List<ds_phosSitePlus>> res = new fn_readFiles().readTargetKinSub(path);

            Assert.Equal(new List<String> { "MTOR" }, res.Keys.ToList());
            Assert.Equal(new List<String> { "AKT1", "RPS6KB1" }, res["MTOR"].Select(s => s.sgene).ToList());
            Assert.Equal(new List<int> { 473, 389 }, res["MTOR"].Select(s => s.sSiteNum).ToList());
        }
    }
}
