/*
 * MultiHoleLocatorConfig groups the hole ROIs of one scan position that share a single model cloud
 * read from an ASD file. Init loads that model and then initializes each ROI against it, passing
 * its own Parent down to every ROI. Trained only checks that a model file name is set and at least
 * one ROI exists.
 */
using LotusAPI;
using LotusAPI.MV;
using System;
using System.Collections.Generic;

namespace WELDEFEN.App.ValleNor
{
    [JsonSerializable()]
    public class MultiHoleLocatorConfig
    {
        [JsonSkip]
        [System.ComponentModel.Browsable(false)]
        public ScanPosition Parent { get; internal set; } = null;
        public string ModelFile { get; set; } = "";
        public List<HoleROI> ROIs { get; set; } = new List<HoleROI>();

        [JsonSkip]
        [System.ComponentModel.Browsable(false)]
        public Pointcloud Model { get; internal set; } = null;

        public override string ToString()
        {
            if (Trained)
                return "<Trained>";
            else
                return "<Invalid>";
        }
        /// <summary>
        /// Checks configuration only, not whether Init succeeded: a set file name and a non-empty
        /// ROI list count as trained.
        /// </summary>
        [JsonSkip]
        public bool Trained => ModelFile != "" && ROIs.Count > 0;

        /// <summary>
        /// Logs and rethrows, so Init stops before any ROI runs against a missing model.
        /// </summary>
        public void LoadModel()
        {
            try
            {
                Model = new Pointcloud(GObject.ReadASD(ModelFile));
            }
            catch (Exception ex_)
            {
                Logger.Error(ex_.Message);
                throw;
            }
        }

        /// <summary>
        /// Loads the model, then trains each ROI from it; a model that fails to load, or one failing
        /// ROI, stops the rest, and the error is only logged.
        /// </summary>
        public void Init(AbeoScan scanner)
        {
            try
            {
                // A null list is replaced so the loop below has something to walk; with an empty
                // list no ROI is initialized.
                if (ROIs == null)
                    ROIs = new List<HoleROI>();
                LoadModel();
                ROIs.ForEach(x =>
                {
                    // Parent is set before Init so each ROI knows its scan position while it
                    // trains.
                    x.Parent = Parent;
                    x.Init(scanner, Model);
                });
            }
            catch (Exception ex_)
            {
                Logger.Error(ex_.Message);
            }
        }
    }
}
