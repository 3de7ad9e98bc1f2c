/*
 * Reads a site matrix, a sample sheet and a kinase-substrate list named by the four arguments,
 * takes tumor minus normal log2 values per site and case, and links each target to the quantified
 * sites with its gene and residue. The matrix header maps aliquot IDs to positions in quant_inv,
 * and caseIDs fixes the order of per-case entries and output columns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace phosTool {
    /// <summary>
    /// Example run: site matrix, sample sheet and kinase-substrate list in, tumor/normal fold
    /// changes and kinase site labels out.
    /// </summary>
    public class Program {
        public static void Main(String[] args) {
            ds_data data = new ds_data();
            data.siteInputFile = args[0];
            data.sampleInputFile = args[1];
            data.targetKsInputFile = args[2];
            data.outputFolderPath = args[3];

            fn_readFiles rd = new fn_readFiles();
            List<String> header;
            Dictionary<String, ds_pepInfo> sites = rd.readZenvovik_expressionMatrix(data.siteInputFile, "site", out header, data.samplePercent);
            Dictionary<String, List<ds_sampleInfo>> samples = rd.read_Samples(data.sampleInputFile);
            Dictionary<String, List<ds_phosSitePlus>> targets = rd.readTargetKinSub(data.targetKsInputFile);

            //fold change per site and case, values are log2
            double cutoff = Math.Log(data.fcCutoff, 2);
            Dictionary<String, List<ds_foldChange>> fc = new Dictionary<String, List<ds_foldChange>>();
            List<String> caseIDs = samples.Keys.ToList();
            foreach (String key in sites.Keys) {
                List<ds_foldChange> l = new List<ds_foldChange>();
                foreach (String caseID in caseIDs) {
                    ds_foldChange f = new ds_foldChange();
                    // First throws if a case has no Tumor row or no Normal row, so every case in
                    // the sample sheet needs both.
                    f.tumor = samples[caseID].First(s => s.tissue == "Tumor").aliquoteID;
                    f.normal = samples[caseID].First(s => s.tissue == "Normal").aliquoteID;
                    f.tumor_inx = header.IndexOf(f.tumor);
                    f.normal_inx = header.IndexOf(f.normal);
                    f.tumorQuant = sites[key].quant_inv[f.tumor_inx];
                    f.normalQuant = sites[key].quant_inv[f.normal_inx];
                    // 999999 is the value the reader stores for NA or empty cells; zero is treated
                    // as missing too, and the fold change becomes NaN.
                    Boolean IsMissing = f.tumorQuant == 999999 || f.normalQuant == 999999 || f.tumorQuant == 0 || f.normalQuant == 0;
                    f.foldchange = IsMissing ? double.NaN : f.tumorQuant - f.normalQuant;
                    // Math.Abs(NaN) >= cutoff is false, so missing pairs never meet the cutoff and
                    // keep the default cutoffLabel.
                    f.IsMeetCutoff = Math.Abs(f.foldchange) >= cutoff;
                    if (f.IsMeetCutoff) { f.cutoffLabel = f.foldchange > 0 ? 1 : -1; }
                    l.Add(f);
                }
                fc.Add(key, l);
            }

            //kinase-substrate groups on the quantified sites
            List<ds_ksGroup> ks = new List<ds_ksGroup>();
            foreach (String kin in targets.Keys) {
                foreach (ds_phosSitePlus t in targets[kin]) {
                    foreach (String key in sites.Keys) {
                        // One group is added per matching target and site key, so a target seen on
                        // several peptides yields several groups.
                        if (sites[key].gene == t.sgene && sites[key].sites.ContainsValue(t.sSite)) {
                            ks.Add(new ds_ksGroup { kinase = t.kgene, substrate = t.sgene, phosSite = t.sSite, keyIndex_site = key });
                        }
                    }
                }
            }

            Directory.CreateDirectory(data.outputFolderPath);
            fn_writeFiles wr = new fn_writeFiles();
            wr.write_foldchangeFile(Path.Combine(data.outputFolderPath, "site_foldchange.tsv"), fc, caseIDs);
            wr.write_foldchangeFile2(Path.Combine(data.outputFolderPath, "kinase_site_labels.tsv"), fc, "site", caseIDs, ks);
        }
    }
}
