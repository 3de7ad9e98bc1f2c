/*
 * Reads the tab- or comma-separated input files into dictionaries of the data_structure types.
 * readZenvovik_expressionMatrix turns a feature-by-sample matrix into ds_pepInfo records keyed by
 * a string built from the row label. It drops rows with too few valid values and returns the
 * sample names through an out list. read_Samples groups aliquots by case and keeps only cases with
 * at least two, while the two kinase-substrate readers group site relations by kinase gene. Each
 * reader opens its own StreamReader on the given path and reads line by line; no state is shared
 * between calls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace phosTool {
    public class fn_readFiles {

        /// <summary>
        /// expType selects the row parser: "site" for phosphosite rows, "global" for protein rows,
        /// and anything else for RNA rows. Returns a map from feature key to record. When two rows
        /// produce the same key, only the first is kept.
        /// </summary>
        public Dictionary<String, ds_pepInfo> readZenvovik_expressionMatrix(String path, String expType, out List<String> header, double samplePercent)
        {
            Dictionary<String, ds_pepInfo> result = new Dictionary<string, ds_pepInfo>();

            header = new List<string>();
            StreamReader strRd = new StreamReader(path);
            String line = strRd.ReadLine();

            // The first field is the row-label column, so sample names start at index 1. Empty
            // fields are removed so stray separators do not create blank sample names.
            String[] headerV = line.Split(new String[] { "\t", "\n", "\n\n", "\r\n", ",", "\"" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 1; i < headerV.Length; i++) {
                header.Add(headerV[i]);
            }

            // The valid fraction is based on the header count, not the row length. Quotes are
            // dropped and an empty cell is read as NA, so values stay under their header sample.
            int colCt = header.Count;
            while (!strRd.EndOfStream) {
                line = strRd.ReadLine();
                String[] content = line.Replace("\"", "").Split(new String[] { "\t", "\n\n", "\r\n", "\n", "," }, StringSplitOptions.None).Select(c => c == "" ? "NA" : c).ToArray();

                // Only non-blank lines produce a record.
                if (line.Trim() != "") {

                    ds_pepInfo p = new ds_pepInfo();
                    if (expType == "site") {//site phos
                        // The row label is split on underscores. If its second part is a whole
                        // number, the row is a peptide-level site row; otherwise it is a
                        // gene-level one.
                        String[] name = content[0].Split(new String[] { "_" }, StringSplitOptions.RemoveEmptyEntries);
                        int num = 0;
                        Boolean IsNum = int.TryParse(name[1], out num);

                        if (IsNum) { //site phosphorylatoin quant file
                            p.prot = name[0];
                            // For peptide rows, the label's first part serves as both protein and
                            // gene, its last part is the sequence, and its second-to-last part
                            // lists the sites.
                            p.seq = name[name.Length - 1];
                            p.gene = name[0];

                            // A sites part of "0" means the peptide carries no phosphosite, so
                            // such a row adds nothing to the result.
                            if (name[name.Length - 2] != "0") { //has phosphosites
                                // get the start position on protein
                                for (int i = 0; i < p.seq.Length; i++) {
                                    // The start position comes from the first lowercase s, t or y
                                    // in the sequence, taking the position given in the name as
                                    // that phosphosite. For example, name position 120 with the
                                    // first t at index 3 gives startP 117.
                                    if (p.startP == 0) {
                                        if (p.seq[i].ToString() == "y" || p.seq[i].ToString() == "s" || p.seq[i].ToString() == "t") {
                                            p.startP = int.Parse(name[1]) - i;
                                            break;
                                        }
                                    }
                                }
                                // Continuing the example above, startP 117 and a 15-residue
                                // sequence give endP 117 + 15 - 1 = 131.
                                p.endP = p.startP + p.seq.Length - 1;

                                //initialize info: sites and quants
                                //sites
                                String geneGp = "";
                                List<String> pepSites = new List<string>();
                                // Splitting a sites part such as "S120T125" on S, T and Y yields
                                // ["120","125"]. The loop walks the original text, pairing each
                                // letter with the next number and skipping that number's digits.
                                // This gives sites "S120" and "T125" and geneGp "S120;T125".
                                String[] tmpS = name[name.Length - 2].Split(new String[] { "S", "T", "Y" }, StringSplitOptions.RemoveEmptyEntries);
                                int x = 0;
                                for (int j = 0; j < name[name.Length - 2].Length; j++) {
                                    String site = name[name.Length - 2][j].ToString() + tmpS[x];
                                    if (geneGp == "") {
                                        geneGp = site;
                                    }
                                    else {
                                        geneGp = geneGp + ";" + site;
                                    }

                                    pepSites.Add(site);

                                    j = j + tmpS[x].Length;
                                    x++;
                                }
                                //pep <position, site>
                                x = 0;
                                // Lowercase s, t or y marks a phosphorylated residue. The nth such
                                // residue is paired with the nth listed site, so each site is
                                // keyed by its zero-based index in seq.
                                for (int j = 0; j < p.seq.Length; j++) {
                                    if (p.seq[j].ToString() == "y" || p.seq[j].ToString() == "s" || p.seq[j].ToString() == "t") {
                                        p.sites.Add(j, pepSites[x]);
                                        x++;
                                    }
                                }



                                //quants
                                x = 0;//count non valid values (zero or NA)
                                // pepIndex is the zero-based sample column, so quant_inv keys line
                                // up with the header list.
                                int pepIndex = 0;
                                for (int i = 1; i < content.Length; i++) {
                                    if (content[i] == "NA") {
                                        x++;
                                        // An NA cell is stored as 999999 and a literal "0" as 0;
                                        // both add to x, the count of invalid cells.
                                        p.quant_inv.Add(pepIndex, 999999);
                                    }
                                    else if (content[i] == "0") {
                                        x++;
                                        p.quant_inv.Add(pepIndex, 0);
                                    }
                                    else {
                                        p.quant_inv.Add(pepIndex, double.Parse(content[i]));
                                    }
                                    pepIndex++;
                                }

                                //readed already, FILTER
                                double percent = (double)(colCt - x) / colCt;
                                if (percent >= samplePercent) {//valid fraction >= samplePercent
                                    // The peptide key joins gene, start, sequence, end, label
                                    // parts 3 and 4, and geneGp with underscores.
                                    String index = p.gene + "_" + p.startP + "_" + p.seq + "_" + p.endP + "_" + name[3] + "_" + name[4] + "_" + geneGp;
                                    if (!result.ContainsKey(index)) {
                                        result.Add(index, p);
                                    }
                                }

                            }
                        }
                        else { // gene-level site row
                            p.gene = name[0];
                            //geneGp
                            String geneGp = "";
                            List<String> pepSites = new List<string>();
                            // For gene-level rows, label part 1 holds the sites, parsed as for
                            // peptide rows. Each site is keyed in sites by its protein position,
                            // so "S120" is stored under 120.
                            String[] tmpS = name[1].Split(new String[] { "S", "T", "Y" }, StringSplitOptions.RemoveEmptyEntries);
                            int x = 0;
                            for (int j = 0; j < name[1].Length; j++) {
                                String site = name[1][j].ToString() + tmpS[x];
                                p.sites.Add(int.Parse(tmpS[x]), name[1][j].ToString() + tmpS[x]);
                                if (geneGp == "") {
                                    geneGp = site;
                                }
                                else {
                                    geneGp = geneGp + ";" + site;
                                }

                                pepSites.Add(site);

                                j = j + tmpS[x].Length;
                                x++;
                            }


                            //quants
                            x = 0;//count non valid values (zero or NA)
                            int pepIndex = 0;
                            for (int i = 1; i < content.Length; i++) {
                                if (content[i] == "NA") {
                                    x++;
                                    p.quant_inv.Add(pepIndex, 999999);
                                }
                                else if (content[i] == "0") {
                                    x++;
                                    p.quant_inv.Add(pepIndex, 0);
                                }
                                else {
                                    p.quant_inv.Add(pepIndex, double.Parse(content[i]));
                                }
                                pepIndex++;
                            }

                            //readed already, FILTER
                            double percent = (double)(colCt - x) / colCt;
                            if (percent >= samplePercent) {//valid fraction >= samplePercent
                                // The gene-level key is gene, label part 2 and geneGp, so rows for
                                // one gene with different site sets stay separate.
                                String index = p.gene + "_" + name[2] + "_" + geneGp;
                                if (!result.ContainsKey(index)) {
                                    result.Add(index, p);
                                }
                            }

                        }//if gene-level site row

                    }//if site phos
                    else if (expType == "global") {
                        // Protein rows use the whole label as protein, gene and result key.
                        p.prot = content[0];
                        p.gene = content[0];

                        //quants
                        int x = 0;//count non valid values (zero or NA)
                        int pepIndex = 0;
                        for (int i = 1; i < content.Length; i++) {
                            if (content[i] == "NA") {
                                x++;
                                p.quant_inv.Add(pepIndex, 999999);
                            }
                            else if (content[i] == "0") {
                                x++;
                                p.quant_inv.Add(pepIndex, 0);
                            }
                            else {
                                p.quant_inv.Add(pepIndex, double.Parse(content[i]));
                            }
                            pepIndex++;
                        }

                        //readed already, FILTER
                        double percent = (double)(colCt - x) / colCt;
                        if (percent >= samplePercent) {//valid fraction >= samplePercent
                            String index = p.gene;
                            if (!result.ContainsKey(index)) {
                                result.Add(index, p);
                            }
                        }

                    }
                    else {//rna-seq
                        // RNA rows use the label as gene and key; prot stays empty.
                        p.gene = content[0];

                        //quants
                        int x = 0;//count non valid values (zero or NA)
                        int pepIndex = 0;
                        for (int i = 1; i < content.Length; i++) {
                            if (content[i] == "NA") {
                                x++;
                                p.quant_inv.Add(pepIndex, 999999);
                            }
                            else if (content[i] == "0") {
                                x++;
                                p.quant_inv.Add(pepIndex, 0);
                            }
                            else {
                                p.quant_inv.Add(pepIndex, double.Parse(content[i]));
                            }
                            pepIndex++;
                        }

                        //readed already, FILTER
                        double percent = (double)(colCt - x) / colCt;
                        if (percent >= samplePercent) {//valid fraction >= samplePercent
                            String index = p.gene;
                            if (!result.ContainsKey(index)) {
                                result.Add(index, p);
                            }
                        }
                    }//if

                }//if
            }

            strRd.Close();

            return result;
        }

		/// <summary>
		/// Returns a map from case ID to its aliquots. Each data line is split on tabs with empty
		/// fields dropped; the fields are aliquot ID, case ID, tissue and an optional RNA ID.
		/// </summary>
		public Dictionary<String, List<ds_sampleInfo>> read_Samples(String path)
        {
            Dictionary<String, List<ds_sampleInfo>> dt_samples = new Dictionary<string, List<ds_sampleInfo>>();
            StreamReader strRd = new StreamReader(path);
            // The first line is read and discarded as a header.
            String line = strRd.ReadLine(); // first line of file, probably headline 

            //read patient/sample inforamtion
            while (!strRd.EndOfStream) {
                line = strRd.ReadLine();
                String[] sampleV = line.Split(new String[] { "\n", "\t", "\n\n", "\r\n", "\"" }, StringSplitOptions.RemoveEmptyEntries);


                // A blank line splits to nothing and is skipped.
                if (sampleV.Length > 0) {
                    ds_sampleInfo s = new ds_sampleInfo();
                    s.aliquoteID = sampleV[0];
                    s.caseID = sampleV[1];
                    s.tissue = sampleV[2];

                    if (sampleV.Length >= 4) {
                        s.rnaID = sampleV[3];
                    }

                    if (!dt_samples.ContainsKey(s.caseID)) {
                        List<ds_sampleInfo> caseList = new List<ds_sampleInfo>();
                        caseList.Add(s);
                        dt_samples.Add(s.caseID, caseList);
                    }
                    else {
                        dt_samples[s.caseID].Add(s);
                    }

                }

            }

            strRd.Close();

            //remove cases that do not have paired aliqoute
            List<String> keys = new List<string>();
            // Keys are collected first and removed in a second loop, because removing from a
            // Dictionary while enumerating its Keys throws InvalidOperationException.
            foreach (string key in dt_samples.Keys) { //find
                // Only the aliquot count is checked, not tissue, so two aliquots of the same
                // tissue still count as a pair.
                if (dt_samples[key].Count < 2) {
                    keys.Add(key);
                }
            }

            for (int i = 0; i < keys.Count; i++) {
                dt_samples.Remove(keys[i]);
            }

            return dt_samples;
        }

        /// <summary>
        /// Reads a PhosphoSitePlus-style kinase-substrate table and returns a map from kinase gene
        /// to its human substrate sites.
        /// </summary>
        public Dictionary<String, List<ds_phosSitePlus>> read_PhosphoSitePlus_infoFile(String fpath)
        {
            Dictionary<String, List<ds_phosSitePlus>> dt_phosSitePlus = new Dictionary<string, List<ds_phosSitePlus>>();

            #region read Sites+ file
            //phosphosite+ file start  from line "GENE, PROTEIN, ACC_ID, HU.."
            StreamReader strRd = new StreamReader(fpath);

            Boolean IsStart = false;
            String line;
            // Lines are skipped until one whose first tab field is exactly "GENE"; the rows after
            // it are data.
            while (!IsStart) {
                line = strRd.ReadLine();
                String[] content0 = line.Split(new String[] { "\t", "\n\n", "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                if (content0.Length > 0) {
                    if (content0[0] == "GENE") {
                        IsStart = true;
                        break;
                    }
                }
            }

            //read Phosphosite plus file, only human, and only site with pSTY
            if (IsStart) {

                while (!strRd.EndOfStream) {
                    line = strRd.ReadLine();
                    // Empty fields are kept so column positions stay fixed. Column 0 is kinase
                    // gene, 2 kinase accession, 3 and 8 organism, 6 substrate accession, 7
                    // substrate gene and 9 site.
                    String[] content = line.Split(new String[] { "\t", "\n\n", "\n", "\r\n" }, StringSplitOptions.None);

                    // A row is kept only when both organism columns read "human".
                    if (line.Trim() != "" && content[3] == "human" && content[8] == "human") {
                        String index = content[0];
                        ds_phosSitePlus ps = new ds_phosSitePlus();
                        ps.kgene = content[0];
                        ps.kacc = content[2];

                        ps.sgene = content[7];
                        ps.sacc = content[6];
                        
                        ps.sSite = content[9];

                        //reading site data with S, T or Y
                        if ((content[9].Contains("T") || content[9].Contains("S") || content[9].Contains("Y"))) {
                            String[] siteNums = content[9].Split(new String[] { "S", "T", "Y" }, StringSplitOptions.RemoveEmptyEntries);
                            ps.sSiteNum = int.Parse(siteNums[0]);
                            if (!dt_phosSitePlus.ContainsKey(index)) {
                                List<ds_phosSitePlus> l = new List<ds_phosSitePlus>();
                                l.Add(ps);
                                dt_phosSitePlus.Add(index, l);
                            }
                            else {
                                dt_phosSitePlus[index].Add(ps);
                            }

                        }

                    }
                }

                strRd.Close();
            }

            #endregion

            return dt_phosSitePlus;
        }

        /// <summary>
        /// Reads a kinase-substrate list with one header line and tab-separated kinase gene,
        /// substrate gene and site columns, grouped by kinase gene. kacc and sacc stay empty.
        /// </summary>
        public Dictionary<String, List<ds_phosSitePlus>> readTargetKinSub(String path)
        {
            Dictionary<String, List<ds_phosSitePlus>> dt_targetKsInfo = new Dictionary<string, List<ds_phosSitePlus>>();
            #region read specificed Kinase-Substrate relationship
            //read kinase-substrate file in phosphosite+ like format
            StreamReader strRd = new StreamReader(path);
            String line = strRd.ReadLine(); //headline

            while (!strRd.EndOfStream) {
                line = strRd.ReadLine();
                String[] content = line.Split(new String[] { "\t", "\n\n", "\n", "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                if (content.Length > 0) {
                    String index = content[0]; //use kgene to represent a group of kinase substrate relationship
                    ds_phosSitePlus ps = new ds_phosSitePlus();
                    ps.kgene = index;

                    ps.sgene = content[1];
                    ps.sSite = content[2];

                    //reading site data starting with S, T or Y
                    if ((content[2].StartsWith("S") || content[2].StartsWith("T") || content[2].StartsWith("Y"))) {
                        String[] siteNums = content[2].Split(new String[] { "S", "T", "Y" }, StringSplitOptions.RemoveEmptyEntries);
                        ps.sSiteNum = int.Parse(siteNums[0]);
                        if (!dt_targetKsInfo.ContainsKey(index)) {
                            List<ds_phosSitePlus> l = new List<ds_phosSitePlus>();
                            l.Add(ps);
                            dt_targetKsInfo.Add(index, l);
                        }
                        else {
                            dt_targetKsInfo[index].Add(ps);
                        }

                    }

                }

            }

            strRd.Close();
            #endregion

            return dt_targetKsInfo;
        }

        /// <summary>
        /// There is nothing to set up; each reader works from its path argument alone.
        /// </summary>
        public fn_readFiles() { }
    }//
}
