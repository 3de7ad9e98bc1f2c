/*
 * Defines the plain data holders passed between the file readers and the fold-change code. These
 * are run settings with default cutoffs, per-peptide or per-gene quant records, sample
 * annotations, kinase-substrate relations and fold-change records. Every constructor sets strings
 * to empty and collections to new empty instances, so callers can append or compare without null
 * checks. Three classes implement IComparable, so List.Sort orders them ascending by one numeric
 * field. ds_phosFC_output groups fold-change lists by data type.
 */
using System;
using System.Collections.Generic;
namespace phosTool
{
    /// <summary>
    /// Holds the input file paths and analysis cutoffs for one run; paths start empty and the two
    /// list properties start as empty lists.
    /// </summary>
    public class ds_data {
        // input
        public String outputFolderPath { get; set; }
        public String rexeFilePath { get; set; }
        public String globInputFile { get; set; }
        public String pepInputFile { get; set; }
        public String siteInputFile { get; set; }
        public String pProtInputFile { get; set; }
        public String sampleInputFile { get; set; }
        public String pPlusInputFile { get; set; }
        public String rnaInputFile { get; set; }
        public String targetKsInputFile { get; set; }

        public List<String> luciOutputFiles { get; set; }
        public List<String> quantInputFiles { get; set; }

        //cutoffs/parameters
        public double fcCutoff { get; set; }//fold change cutoff, default 1.5/0.667 in log2 yields
        public Boolean IsGlobNorm { get; set; }//globl normalization?
        public double topPerct { get; set; }//top percentage considered, default 0.6 (top 60%)
        public Boolean IsGlobalFLR { get; set; }
        public double flrCutoff { get; set; }
        public double samplePercent { get; set; }//percentage for data filtering: remove feature if fewer than samplePercent of samples have been quantified

        /// <summary>
        /// Defaults are fold change 1.5, top 60%, FLR on with cutoff 0.01, and a feature must be
        /// valid in at least 75% of samples. The 75% rule matches the test in
        /// readZenvovik_expressionMatrix, where the valid fraction is valid columns divided by
        /// header columns.
        /// </summary>
        public ds_data() {
            outputFolderPath = "";
            rexeFilePath = "";
            globInputFile = "";
            pepInputFile = "";
            pProtInputFile = "";
            siteInputFile = "";
            sampleInputFile = "";
            pPlusInputFile ="";
            rnaInputFile = "";
            targetKsInputFile = "";
            luciOutputFiles = new List<string>();
            quantInputFiles = new List<string>();
            fcCutoff = 1.5;
            IsGlobNorm = false;
            topPerct = 0.6;
            IsGlobalFLR = true;
            flrCutoff = 0.01;
            samplePercent = 0.75; 
        }

    }

    /// <summary>
    /// One row of an expression matrix: a phosphopeptide, a gene-level site group, a protein or a
    /// gene. readZenvovik_expressionMatrix fills quant_inv and sites; it leaves quant empty.
    /// </summary>
    public class ds_pepInfo {
        public String gene { get; set; } //gene symbol
        public String seq { get; set; }  // peptide
        public String prot { get; set; } //protein acc
        public String geneGp { get; set; } // gene symbol+site position
        public String protGp { get; set; }// protein acc + site position 
        public String index { get; set; }
        public int startP { get; set; } // start position on protein
        public int endP { get; set; } // end position on protein

        //<pos,sites>
        public SortedDictionary<int, String> sites { get; set; } //<position, site annotation> peptide
        //<pos_TMT7,  vals>
        public SortedDictionary<int, List<double>> quant { get; set; } //processed tmt channel values for cases
        //<pos_case, val>
        public SortedDictionary<int, double> quant_inv { get; set; } // raw ms values for cases

        public ds_pepInfo() {
            gene = "";
            seq = "";
            prot = "";
            geneGp = "";
            protGp = "";
            index = "";
            startP = 0;
            endP = 0;
            // All three maps are SortedDictionary, so enumeration yields ascending keys: sites by
            // position, quant_inv by sample column.
            sites = new SortedDictionary<int, string>();
            quant = new SortedDictionary<int, List<double>>();
            quant_inv = new SortedDictionary<int, double>();
        }
    }

    /// <summary>
    /// Holds one sequence record (gene, protein accession, species and sequence), all empty until
    /// set.
    /// </summary>
    public class ds_fasta {
        public String gene { get; set; }
        public String seq { get; set; }
        public String prot { get; set; }
        public String species { get; set; }

        public ds_fasta()
        {
            gene = "";
            seq = "";
            prot = "";
            species = "";
        }
    }
    /// <summary>
    /// One aliquot of a case. read_Samples fills only aliquoteID, caseID, tissue and, when a fourth
    /// field is present, rnaID. The other fields keep their constructor defaults.
    /// </summary>
    public class ds_sampleInfo {
        public String caseID{get;set;} //case ID
        public String aliquoteID{get;set;} //aliquote ID

        public String rnaID { get; set; }  //rna id

        public String msFile{get;set;} // ms file name 
        public String batchNum{get;set;} // tmt batch number
        public String tmtChannel{get;set;} //tmt channel
        public String tissue{get;set;} // tissue type
        public Boolean IsKeep { get; set; } //if this sample will be considered in analysis?
        public String OCT { get; set; } // OCT or not
        public String VHL_PBRM1_BAP1 { get; set; } // v/p/b

        public String gender { get; set; }
        public String age { get; set; }
        public String tumorSize { get; set; }
        public String grade { get; set; }
        public String stage { get; set; }
        public String patientInUS { get; set; }

        public String gSub { get; set; }
        public String pSub { get; set; }
        public String globSub { get; set; }
        public String cnvSub { get; set; }
        public String rnaSub { get; set; }
        

        public ds_sampleInfo() {
            caseID = "";
            aliquoteID = "";
            rnaID = "";
            msFile = "";
            batchNum = "";
            tmtChannel = "";
            tissue = "";
            // IsKeep starts true, so a sample counts as included unless something sets it false.
            IsKeep = true;
            OCT = "";
            VHL_PBRM1_BAP1 = "";
            gender = "";
            age = "";
            tumorSize = "";
            grade = "";
            stage = "";
            patientInUS = "";
            gSub = "";
            pSub = "";
            globSub = "";
            cnvSub = "";
            rnaSub = "";
        }
    }

    /// <summary>
    /// One kinase-substrate-site relation. sSite keeps the site text as read and sSiteNum the
    /// number parsed from it; for example "Y1068" gives 1068. Both readers group these records by
    /// kinase gene.
    /// </summary>
    public class ds_phosSitePlus { // this is for ks input, protein and substrates
        public String kgene { get; set; } // kinase gene symbol
        public String kacc { get; set; } // kinase ID

        public String sgene { get; set; } //substrate gene symbol
        public String sacc { get; set; } // substrate acc id

        public String sSite { get; set; }//site position
        public int sSiteNum { get; set; }//site position

        public ds_phosSitePlus() {
            kgene = "";
            kacc = "";
            sgene = "";
            sacc = "";
            sSite = "";
            // 0 means no site number has been parsed yet.
            sSiteNum = 0;
        }
    }

    public class ds_ksGroup : IComparable<ds_ksGroup> {
        //output
        public double casePercentFC { get; set; }
        
        //for firther data retrieval
        public String keyIndex_glob { get; set; }
        public String keyIndex_gsite { get; set; }
        public String keyIndex_site { get; set; }
		public String keyIndex_grna { get; set; }
        public String keyIndex_prna { get; set; }
        public String keyIndex_pep { get; set; }

        public String kinase { get; set; }
        public String substrate { get; set; }
        public String phosSite { get; set; }

        public ds_ksGroup() {
            casePercentFC = 0.0;
            keyIndex_glob = "";
            keyIndex_gsite = "";
            keyIndex_site = "";
			keyIndex_pep = "";
			keyIndex_grna = "";
            keyIndex_prna = "";

            kinase = "";
            substrate = "";
            phosSite = "";
        }

        /// <summary>
        /// Orders by casePercentFC ascending and returns 0 for equal values. Because it uses &lt;
        /// and &gt;, a NaN value compares equal to everything, unlike double.CompareTo in the other
        /// two comparable classes.
        /// </summary>
        public int CompareTo(ds_ksGroup p) {

            int result = 0;
            if (casePercentFC < p.casePercentFC) {
                result = -1;
            }
            else if (casePercentFC > p.casePercentFC) {
                result = 1;
            }

            return result;
        }
    }

    /// <summary>
    /// One tumor/normal pairing for a feature, with two sets of sample names and indices
    /// (tumor/normal and tumor2/normal2) plus the quantities and fold change derived from them.
    /// </summary>
    public class ds_foldChange : IComparable<ds_foldChange> {

        //can be mapped by index
        public String tumor { get; set; }
        public String normal { get; set; }
        public int tumor_inx { get; set; }
        public int normal_inx { get; set; }

        //can be mapped by index
        public String tumor2 { get; set; }
        public String normal2 { get; set; }
        public int tumor_inx2 { get; set; }
        public int normal_inx2 { get; set; }

        public double tumorQuant { get; set; }
        public double normalQuant { get; set; }
        public double foldchange { get; set; }
        public Boolean IsMeetCutoff { get; set; }
        public int cutoffLabel { get; set; }
        public int rank { get; set; }
        public int rank_plot { get; set; }

        public ds_foldChange() {
            tumor = "";
            normal = "";
            // -1 marks an index not yet mapped, which keeps it distinct from position 0.
            tumor_inx = -1;
            normal_inx = -1;

            tumor2 = "";
            normal2 = "";
            tumor_inx2 = -1;
            normal_inx2 = -1;

            tumorQuant = 0.0;
            normalQuant = 0.0;
            foldchange = 0.0;

            IsMeetCutoff = false;
            cutoffLabel = 0;
            rank = 0;
            rank_plot = 0;

        }

        /// <summary>
        /// double.CompareTo sorts ascending and places NaN before every number, so List.Sort puts
        /// NaN fold changes first.
        /// </summary>
        public int CompareTo(ds_foldChange s)
        {
            return this.foldchange.CompareTo(s.foldchange);
        }
    }

    /// <summary>
    /// Collects fold-change results per data type: flat lists for RNA and global protein, and a
    /// dictionary of lists for phosphosites keyed by a string.
    /// </summary>
    public class ds_phosFC_output
    {        
        public List<ds_foldChange> rna { get; set; }
        public List<ds_foldChange> glob { get; set; }
        public Dictionary<String, List<ds_foldChange>> sites { get; set; }

        public ds_phosFC_output()
        {
            this.rna = new List<ds_foldChange>();
            this.glob = new List<ds_foldChange>();
            this.sites = new Dictionary<string, List<ds_foldChange>>();
        }

    }

    /// <summary>
    /// Pairs a fold change with its original list position, so that after sorting by fc each item
    /// can be traced back and given a rank. pkey carries a lookup key.
    /// </summary>
    public class ds_sortFC : IComparable<ds_sortFC> {
        public int origInx { get; set; }
        public int rank { get; set; }
        public double fc { get; set; }
        public String pkey { get; set; }

        public ds_sortFC() {
            // -1 means the record is not yet linked to a position.
            origInx = -1;
            rank = 0;
            fc = 0;
            pkey = "";
        }

        public int CompareTo(ds_sortFC s) {
            return this.fc.CompareTo(s.fc);
        }
    }




}
