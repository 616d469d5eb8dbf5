#!/usr/bin/env python3
"""Writes placeholder XACT banks (Sound.xgs, Wave Bank.xwb, Sound Bank.xsb)
beside this script, in the layout MonoGame 3.8's XACT readers accept
(Audio/Xact/AudioEngine.cs, WaveBank.cs, SoundBank.cs, XactSound.cs).
The original audio is missing: every cue plays one blank placeholder wave
(0.1 s of silent 16-bit PCM mono 22050 Hz). Run: python3 make_sounds.py"""
import os
import struct

CUES = ("Bee,Love,Dragon,cat,Unicorn,pony,solder,pirateteddy,elephant,dog,"
        "cutedinoroar,pengu,cow,rhino,ladybug,rabbit,Griaffe,flamingo,seal,"
        "platapus,fox,robot,hippo,pig,sheep,octopus,doll,chicken,lion,snail,"
        "Lose,Win,buyme 2,Music,Play,Gallery,options,quit").split(",")
BANK = b"Wave Bank"  # WaveBank registers under this name; the .xsb refers to it
RATE, SAMPLES = 22050, 2205
HERE = os.path.dirname(os.path.abspath(__file__))


def name64(s):
    return s.ljust(64, b"\0")


def xgs():
    # Categories: maxInstances 0xff (no limit), fades 0, volume 0xb4 (0 dB),
    # visibility 2 = public (| 1 = background music)
    cats = [(b"Global", 0), (b"Default", 0), (b"Music", 1)]
    # Standard XACT variables. Flags: 1 public, 2 read-only, 4 cue-instance, 8 reserved
    var = [(b"SpeedOfSound", 9, 343.5, 0, 1e6), (b"ReleaseTime", 15, 0, 0, 15000),
           (b"AttackTime", 15, 0, 0, 15000), (b"NumCueInstances", 15, 0, 0, 1024),
           (b"Distance", 13, 0, 0, 3.4e38), (b"DopplerPitchScalar", 13, 1, 0, 4),
           (b"OrientationAngle", 13, 0, 0, 180)]
    cat = b"".join(struct.pack("<BHHBHBB", 255, 0, 0, 0, 0, 0xB4, 2 | m) for _, m in cats)
    vr = b"".join(struct.pack("<Bfff", *v[1:]) for v in var)
    cn = b"".join(n + b"\0" for n, _ in cats)
    vn = b"".join(v[0] + b"\0" for v in var)
    o = 77  # header size; body = categories, variables, category names, variable names
    head = struct.pack("<4sHHHIIBHHHHHHH", b"XGSF", 0, 42, 0, 0, 0, 3, len(cats),
                       len(var), 0, 0, 0, 0, 0)
    head += struct.pack("<11I", o, o + len(cat), 0, 0, 0, 0, o + len(cat) + len(vr),
                        o + len(cat) + len(vr) + len(cn), 0, 0, 0)
    return head + cat + vr + cn + vn


def xwb():
    data = bytes(SAMPLES * 2)  # silence
    fmt = 0 | 1 << 2 | RATE << 5 | 2 << 23 | 1 << 31  # PCM, mono, rate, align 2, 16-bit
    bank = struct.pack("<II64sIIIIQ", 0, 1, name64(BANK), 24, 64, 4, 0, 0)  # flags 0 = in-memory
    meta = struct.pack("<IIIIII", SAMPLES << 4, fmt, 0, len(data), 0, 0)
    o = 52  # header: magic, version 46, header version 44, 5 segments
    segs = [(o, len(bank)), (o + 96, 24), (0, 0), (0, 0), (o + 120, len(data))]
    head = struct.pack("<4sII", b"WBND", 46, 44) + b"".join(struct.pack("<ii", *s) for s in segs)
    return head + bank + meta + data


def xsb():
    names = b"".join(c.encode() + b"\0" for c in CUES)
    wb, snd = 138, 202  # after the 74-byte header + 64-byte bank name
    cues = snd + 12
    # Simple sound: flags 0, category 1 (Default), volume 0 dB, pitch 0, priority 0,
    # filter 0, track 0 of wave bank 0
    sound = struct.pack("<BHBhBHHB", 0, 1, 0xB4, 0, 0, 0, 0, 0)
    # One simple cue per name (flags, offset of that sound); names in cue order
    simple = b"".join(struct.pack("<BI", 4, snd) for _ in CUES)
    nm = cues + len(simple)
    head = struct.pack("<4sHHHIIBHHHHBHHH", b"SDBK", 0, 43, 0, 0, 0, 1, len(CUES), 0,
                       0, len(CUES), 1, 1, len(names), 0)
    head += struct.pack("<10I", cues, 0, nm, 0, 0, 0, wb, 0, 0, snd)
    return head + name64(b"Sound Bank") + name64(BANK) + sound + simple + names


for fn, f in (("Sound.xgs", xgs), ("Wave Bank.xwb", xwb), ("Sound Bank.xsb", xsb)):
    with open(os.path.join(HERE, fn), "wb") as out:
        out.write(f())
