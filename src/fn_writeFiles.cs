/*
 * Writes tab-separated text tables from in-memory fold-change, peptide quantity and
 * kinase–substrate data. Each method opens a StreamWriter on the given path and writes a header
 * row: a fixed leading label followed by caller-supplied column names. It then writes one line per
 * dictionary key or per group entry, and closes the writer. The methods share no state. Rows
 * follow dictionary enumeration order or list order, and nothing checks that the number of values
 * per row matches the number of header names.
 */
using System;
using System.Collections.Generic;
using System.IO;


namespace phosTool
{
    public class fn_writeFiles
    {
        public void write_foldchangeFile(string path, Dictionary<string, List<ds_foldChange>> fc, List<string> header)
        {
            StreamWriter tw = new StreamWriter(path);
            tw.Write("Index");
            for (int j = 0; j < header.Count; j++) { tw.Write("\t" + header[j]); }
            tw.WriteLine();

            // Each key becomes one row. The key is written first, then the foldchange of every
            // list element in list order.
            foreach (string pep in fc.Keys)
            {
                tw.Write(pep);
                for (int i = 0; i < fc[pep].Count; i++)
                {
                    tw.Write("\t" + fc[pep][i].foldchange);
                }
                tw.WriteLine();
            }
            tw.Close();
        }

        public void write_kinaseSubFile(string path, Dictionary<string, Dictionary<string, List<ds_foldChange>>> kinSubRank_sort, List<string> fcHeader2)
        {
            StreamWriter tw = new StreamWriter(path);
            tw.Write("Kinase\tSubstrate\tSubstrate.Seq\tSubstrate.Site\tNo. of Rank 1 tumor");
            for (int j = 0; j < fcHeader2.Count; j++) { tw.Write("\t" + fcHeader2[j]); }
            tw.WriteLine();

            foreach (string kin in kinSubRank_sort.Keys)
            {
                Dictionary<string, List<ds_foldChange>> tmp = kinSubRank_sort[kin];
                foreach (string sub in tmp.Keys)
                {
                    // Counts the list entries whose rank is exactly 1. This count fills the "No.
                    // of Rank 1 tumor" column.
                    int rank1_count = 0;
                    for (int i = 0; i < tmp[sub].Count; i++)
                    {
                        if (tmp[sub][i].rank == 1) { rank1_count++; }
                    }

                    // The split with RemoveEmptyEntries only picks the layout. The fields
                    // themselves come from sub.Split('_'), which keeps empty parts, so the
                    // positions below count empty segments too.
                    string[] tmp_split = sub.Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
                    if (tmp_split.Length > 3)
                    {
                        // Keys with more than three non-empty parts supply parts 0, 2 and 6. For
                        // example, "P1_x_SEQ_a_b_c_S5" gives P1, SEQ and S5, so such keys need at
                        // least seven underscore-separated parts.
                        tw.Write(kin + "\t" + sub.Split('_')[0] + "\t" + sub.Split('_')[2] + "\t" + sub.Split('_')[6] + "\t" + rank1_count);
                    }
                    else
                    {
                        // Keys with three or fewer parts supply parts 0, 1 and 2. For example,
                        // "P1_SEQ_S5" gives P1, SEQ and S5.
                        tw.Write(kin + "\t" + sub.Split('_')[0] + "\t" + sub.Split('_')[1] + "\t" + sub.Split('_')[2] + "\t" + rank1_count);
                    }

                    for (int j = 0; j < tmp[sub].Count; j++)
                    {
                        tw.Write("\t" + tmp[sub][j].foldchange);
                    }
                    tw.WriteLine();
                }
            }
            tw.Close();
        }

        public void write_ratioFile(string path, Dictionary<string, ds_pepInfo> n, Dictionary<string, ds_pepInfo> t, Dictionary<string, ds_pepInfo> t2, List<string> h1, List<string> h2, List<string> h3)
        {
            StreamWriter tw = new StreamWriter(path);

            //header
            tw.Write("Index");
            for (int j = 0; j < h1.Count; j++) { tw.Write("\t" + h1[j]); }
            for (int j = 0; j < h2.Count; j++) { tw.Write("\t" + h2[j]); }
            for (int j = 0; j < h3.Count; j++) { tw.Write("\t" + h3[j]); }
            tw.WriteLine();

            // Rows are driven by the keys of n only. Each such key must also be present in t and
            // t2, or the lookup throws KeyNotFoundException.
            foreach (string pep in n.Keys)
            {
                tw.Write(pep);
                // Values are written in the enumeration order of each quant_inv dictionary, three
                // blocks in turn. Their total count should equal h1, h2 and h3 combined.
                foreach (int index in n[pep].quant_inv.Keys)
                {
                    tw.Write("\t" + n[pep].quant_inv[index]);
                }
                foreach (int index in t[pep].quant_inv.Keys)
                {
                    tw.Write("\t" + t[pep].quant_inv[index]);
                }
                foreach (int index in t2[pep].quant_inv.Keys)
                {
                    tw.Write("\t" + t2[pep].quant_inv[index]);
                }
                tw.WriteLine();
            }
            tw.Close();
        }

        public void write_foldchangeFile2(string path, Dictionary<string, List<ds_foldChange>> fc, string expType, List<string> header, List<ds_ksGroup> ks)
        {
            StreamWriter tw = new StreamWriter(path);
            tw.Write("Index");
            // Site-type experiments label the second column Kinase; every other value, including
            // unrecognised ones, gets Substrate.
            if (expType == "site" || expType == "rna-site" || expType == "global-site") { tw.Write("\tKinase"); }
            else { tw.Write("\tSubstrate"); }


            for (int j = 0; j < header.Count; j++) { tw.Write("\t" + header[j]); }
            tw.WriteLine();

            // Holds each key already written, so a key shared by several ks groups produces only
            // one row. The stored group position is never read; only membership matters.
            Dictionary<string, int> dedup = new Dictionary<string, int>();
            if (expType != "site")
            {
                // Walks ks in order and picks the key field and the label by type. rna-site uses
                // keyIndex_prna with kinase, rna-glob uses keyIndex_grna with substrate, global
                // uses keyIndex_glob with substrate, and global-site uses keyIndex_gsite with
                // kinase. Any other type writes no rows here.
                for (int k = 0; k < ks.Count; k++)
                {
                    if (expType == "rna-site")
                    {
                        if (!dedup.ContainsKey(ks[k].keyIndex_prna))
                        {
                            string index = ks[k].keyIndex_prna;
                            // Keys that have no entry in fc are skipped and are not added to
                            // dedup.
                            if (fc.ContainsKey(index))
                            {
                                tw.Write(index + "\t" + ks[k].kinase);
                                for (int j = 0; j < fc[index].Count; j++)
                                {
                                    // This table writes cutoffLabel rather than the numeric
                                    // foldchange.
                                    tw.Write("\t" + fc[index][j].cutoffLabel);
                                }
                                tw.WriteLine();
                                dedup.Add(ks[k].keyIndex_prna, k);
                            }
                        }
                    }
                    else if (expType == "rna-glob")
                    {
                        if (!dedup.ContainsKey(ks[k].keyIndex_grna))
                        {
                            string index = ks[k].keyIndex_grna;
                            if (fc.ContainsKey(index))
                            {
                                tw.Write(index + "\t" + ks[k].substrate);
                                for (int j = 0; j < fc[index].Count; j++)
                                {
                                    tw.Write("\t" + fc[index][j].cutoffLabel);
                                }
                                tw.WriteLine();
                                dedup.Add(ks[k].keyIndex_grna, k);
                            }
                        }
                    }
                    else if (expType == "global")
                    {
                        if (!dedup.ContainsKey(ks[k].keyIndex_glob))
                        {
                            string index = ks[k].keyIndex_glob;
                            if (fc.ContainsKey(index))
                            {
                                tw.Write(index + "\t" + ks[k].substrate);
                                for (int j = 0; j < fc[index].Count; j++)
                                {
                                    tw.Write("\t" + fc[index][j].cutoffLabel);
                                }
                                tw.WriteLine();
                                dedup.Add(ks[k].keyIndex_glob, k);
                            }
                        }
                    }
                    else if (expType == "global-site")
                    {
                        if (!dedup.ContainsKey(ks[k].keyIndex_gsite))
                        {
                            string index = ks[k].keyIndex_gsite;
                            if (fc.ContainsKey(index))
                            {
                                tw.Write(index + "\t" + ks[k].kinase);
                                for (int j = 0; j < fc[index].Count; j++)
                                {
                                    tw.Write("\t" + fc[index][j].cutoffLabel);
                                }
                                tw.WriteLine();
                                dedup.Add(ks[k].keyIndex_gsite, k);
                            }
                        }
                    }

                }
            }

            // The site branch has no dedup and no ContainsKey check, so every keyIndex_site must
            // be present in fc. The row label joins kinase and site key, so kinase "K" with site
            // "S" writes "K_S". The same site listed under two kinases therefore gives two
            // distinct rows.
            for (int k = 0; k < ks.Count; k++)
            {
                if (expType == "site")
                {
                    string index = ks[k].keyIndex_site;
                    tw.Write(ks[k].kinase + "_" + index + "\t" + ks[k].kinase);
                    for (int j = 0; j < fc[index].Count; j++)
                    {
                        tw.Write("\t" + fc[index][j].cutoffLabel);
                    }
                    tw.WriteLine();
                }
            }
            // The file is closed only here, after every row has been written.
            tw.Close();
        }

    }
}
